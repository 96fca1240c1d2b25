using System.Collections.Generic;

using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;
using MyVideoViewerLibrary;

namespace MyVideoViewerMCPlugin
{
    public class MyAddIn : IAddInModule, IAddInEntryPoint
    {
        static HistoryOrientedPageSession s_session;

        public void Initialize(Dictionary<string, object> appInfo, Dictionary<string, object> entryPointInfo)
        {
            // appInfo and entryPointInfo are data structures for you to pass any custom data required to initialize the add-in
            // There is no such data here, so these variables are ignored
        }

        public void Uninitialize()
        {
            // Nothing to do when the add-in is closed
        }

        /// <summary>
        /// Each launch creates a fresh history session, replacing the static one kept from any
        /// earlier launch.
        /// </summary>
        public void Launch(AddInHost host)
        {
            // This method is the main entry point of the add-in

            // Create the session object to allow history navigation and pass it to initial page
            s_session = new HistoryOrientedPageSession();

            // Navigate to default page
            Application application = new Application(s_session, host);
            // The menu page is the starting point of all navigation.
            application.GoToMenu();
        }
    }
}
