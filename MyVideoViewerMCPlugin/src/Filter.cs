/*
 * Model item pairing the description and owning page, passed to the ModelItem base, with an
 * integer id that can still be changed after construction.
 */
using Microsoft.MediaCenter.UI;

namespace MyVideoViewerMCPlugin
{
    public class Filter : ModelItem
    {
        private int filterId;

        public Filter(IModelItemOwner page, string description, int id) : base(page, description)
        {
            filterId = id;
        }

        public int FilterId
        {
            get
            {
                return filterId;
            }
            set
            {
                filterId = value;
            }
        }
    }
} // MyVideoViewerMCPlugin
