namespace MyVideoViewerLibrary {
    #region Event Handler for dealing with files
    /// <summary>
    /// Raised on a movie so its provider can fill in the file list only when it is needed.
    /// </summary>
    public delegate void GetFilesEvent(Movie movie);
    #endregion
}
