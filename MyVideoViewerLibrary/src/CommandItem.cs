namespace MyVideoViewerLibrary {
    /// <summary>
    /// A menu or filter entry of a movie source: the text shown and the value handed back to the
    /// source when the entry is chosen.
    /// </summary>
    public class CommandItem {
        public CommandItem() {
        }

        public CommandItem(string description, object data) {
            Description = description;
            Data = data;
        }

        public string Description { get; set; }

        public object Data { get; set; }
    }
}
