namespace MyVideoViewerLibrary {
    /// <summary>
    /// An actor of a movie and the part played.
    /// </summary>
    public class CastMember {
        public string Name { get; set; }

        public string Role { get; set; }
    }
}
