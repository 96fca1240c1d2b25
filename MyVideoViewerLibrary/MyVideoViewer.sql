-- Schema of the MyVideoViewer database: every table that the VideoViewer LINQ to SQL context maps.
-- Run it once against the SQL Server instance, e.g. sqlcmd -S SERVER\SQLEXPRESS -i MyVideoViewer.sql

CREATE DATABASE [MyVideoViewer]
GO
USE [MyVideoViewer]
GO
CREATE TABLE [dbo].[Languages] (
    [LanguageId] INT IDENTITY(1,1) NOT NULL,
    [Name] VARCHAR(50) NULL,
    [Abbreviation] NCHAR(2) NULL,
    [TVDBId] INT NULL,
    [UpdateTimeStamp] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Languages] PRIMARY KEY ([LanguageId])
)
GO
CREATE TABLE [dbo].[Networks] (
    [NetworkId] INT IDENTITY(1,1) NOT NULL,
    [Name] VARCHAR(100) NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Networks] PRIMARY KEY ([NetworkId])
)
GO
CREATE TABLE [dbo].[TVStatus] (
    [TVStatusId] INT IDENTITY(1,1) NOT NULL,
    [Description] VARCHAR(50) NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_TVStatus] PRIMARY KEY ([TVStatusId])
)
GO
CREATE TABLE [dbo].[TVContentRatings] (
    [TVContentRatingId] INT IDENTITY(1,1) NOT NULL,
    [Description] VARCHAR(50) NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_TVContentRatings] PRIMARY KEY ([TVContentRatingId])
)
GO
CREATE TABLE [dbo].[Series] (
    [SeriesId] INT IDENTITY(1,1) NOT NULL,
    [TVDBId] INT NULL,
    [AirsDayOfWeek] VARCHAR(15) NULL,
    [AirsTime] VARCHAR(15) NULL,
    [TVContentRatingId] INT NULL,
    [FirstAired] DATETIME NULL,
    [IMDB_ID] VARCHAR(50) NULL,
    [LanguageId] INT NULL,
    [NetworkId] INT NULL,
    [Overview] TEXT NULL,
    [Rating] DECIMAL(3,1) NULL,
    [Runtime] INT NULL,
    [TVSeriesId] INT NULL,
    [SeriesName] VARCHAR(250) NULL,
    [SortName] VARCHAR(250) NULL,
    [TVStatusId] INT NULL,
    [PosterUrl] VARCHAR(350) NULL,
    [BannerUrl] VARCHAR(350) NULL,
    [FanartUrl] VARCHAR(350) NULL,
    [LastUpdated] DECIMAL(18,0) NULL,
    [Zap2ItId] VARCHAR(15) NULL,
    [FolderLocation] VARCHAR(500) NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Series] PRIMARY KEY ([SeriesId]),
    CONSTRAINT [FK_Series_LanguageId] FOREIGN KEY ([LanguageId]) REFERENCES [dbo].[Languages] ([LanguageId]),
    CONSTRAINT [FK_Series_NetworkId] FOREIGN KEY ([NetworkId]) REFERENCES [dbo].[Networks] ([NetworkId]),
    CONSTRAINT [FK_Series_TVStatusId] FOREIGN KEY ([TVStatusId]) REFERENCES [dbo].[TVStatus] ([TVStatusId]),
    CONSTRAINT [FK_Series_TVContentRatingId] FOREIGN KEY ([TVContentRatingId]) REFERENCES [dbo].[TVContentRatings] ([TVContentRatingId])
)
GO
CREATE TABLE [dbo].[Banners] (
    [BannerId] INT IDENTITY(1,1) NOT NULL,
    [SeriesId] INT NOT NULL,
    [TVDBId] INT NULL,
    [BannerPath] VARCHAR(350) NULL,
    [BannerType] VARCHAR(50) NULL,
    [BannerType2] VARCHAR(50) NULL,
    [ThumbnailPath] VARCHAR(350) NULL,
    [VignettePath] VARCHAR(350) NULL,
    [Season] INT NULL,
    [LanguageId] INT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Banners] PRIMARY KEY ([BannerId]),
    CONSTRAINT [FK_Banners_SeriesId] FOREIGN KEY ([SeriesId]) REFERENCES [dbo].[Series] ([SeriesId]),
    CONSTRAINT [FK_Banners_LanguageId] FOREIGN KEY ([LanguageId]) REFERENCES [dbo].[Languages] ([LanguageId])
)
GO
CREATE TABLE [dbo].[Colors] (
    [ColorId] INT IDENTITY(1,1) NOT NULL,
    [ColorValue] VARCHAR(11) NOT NULL,
    [Red] INT NOT NULL,
    [Green] INT NOT NULL,
    [Blue] INT NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Colors] PRIMARY KEY ([ColorId])
)
GO
CREATE TABLE [dbo].[Banner_Color] (
    [BannerId] INT NOT NULL,
    [ColorId] INT NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Banner_Color] PRIMARY KEY ([BannerId], [ColorId]),
    CONSTRAINT [FK_Banner_Color_BannerId] FOREIGN KEY ([BannerId]) REFERENCES [dbo].[Banners] ([BannerId]),
    CONSTRAINT [FK_Banner_Color_ColorId] FOREIGN KEY ([ColorId]) REFERENCES [dbo].[Colors] ([ColorId])
)
GO
CREATE TABLE [dbo].[Seasons] (
    [SeasonId] INT IDENTITY(1,1) NOT NULL,
    [SeriesId] INT NOT NULL,
    [TVDBId] INT NULL,
    [SeasonNumber] INT NOT NULL,
    [WatchSeason] BIT NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Seasons] PRIMARY KEY ([SeasonId]),
    CONSTRAINT [FK_Seasons_SeriesId] FOREIGN KEY ([SeriesId]) REFERENCES [dbo].[Series] ([SeriesId])
)
GO
CREATE TABLE [dbo].[Persons] (
    [PersonId] INT IDENTITY(1,1) NOT NULL,
    [PersonName] NVARCHAR(75) NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Persons] PRIMARY KEY ([PersonId])
)
GO
CREATE TABLE [dbo].[Episodes] (
    [EpisodeId] INT IDENTITY(1,1) NOT NULL,
    [SeriesId] INT NOT NULL,
    [SeasonId] INT NULL,
    [TVDBId] INT NULL,
    [EpisodeName] NVARCHAR(250) NULL,
    [EpisodeNumber] INT NULL,
    [SeasonNumber] INT NULL,
    [FirstAired] DATETIME NULL,
    [DirectorPersonId] INT NULL,
    [IMDB_ID] VARCHAR(50) NULL,
    [LanguageId] INT NULL,
    [Overview] TEXT NULL,
    [Rating] DECIMAL(3,1) NULL,
    [ProductionCode] VARCHAR(50) NULL,
    [ImageUrl] VARCHAR(350) NULL,
    [ImageFileLocation] NVARCHAR(500) NULL,
    [FileLocation] NVARCHAR(500) NULL,
    [DateAdded] DATETIME NOT NULL,
    [Watched] BIT NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Episodes] PRIMARY KEY ([EpisodeId]),
    CONSTRAINT [FK_Episodes_SeriesId] FOREIGN KEY ([SeriesId]) REFERENCES [dbo].[Series] ([SeriesId]),
    CONSTRAINT [FK_Episodes_SeasonId] FOREIGN KEY ([SeasonId]) REFERENCES [dbo].[Seasons] ([SeasonId]),
    CONSTRAINT [FK_Episodes_LanguageId] FOREIGN KEY ([LanguageId]) REFERENCES [dbo].[Languages] ([LanguageId]),
    CONSTRAINT [FK_Episodes_DirectorPersonId] FOREIGN KEY ([DirectorPersonId]) REFERENCES [dbo].[Persons] ([PersonId])
)
GO
CREATE TABLE [dbo].[Episode_Person] (
    [EpisodeId] INT NOT NULL,
    [PersonId] INT NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Episode_Person] PRIMARY KEY ([EpisodeId], [PersonId]),
    CONSTRAINT [FK_Episode_Person_EpisodeId] FOREIGN KEY ([EpisodeId]) REFERENCES [dbo].[Episodes] ([EpisodeId]),
    CONSTRAINT [FK_Episode_Person_PersonId] FOREIGN KEY ([PersonId]) REFERENCES [dbo].[Persons] ([PersonId])
)
GO
CREATE TABLE [dbo].[Genres] (
    [GenreId] INT IDENTITY(1,1) NOT NULL,
    [GenreDesc] NVARCHAR(100) NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Genres] PRIMARY KEY ([GenreId])
)
GO
CREATE TABLE [dbo].[MediaPlayback] (
    [MediaPlaybackId] INT IDENTITY(1,1) NOT NULL,
    [MediaUrl] NVARCHAR(500) NOT NULL,
    [PlaybackTime] INT NOT NULL,
    [Played] BIT NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_MediaPlayback] PRIMARY KEY ([MediaPlaybackId])
)
GO
CREATE TABLE [dbo].[Ratings] (
    [RatingId] INT IDENTITY(1,1) NOT NULL,
    [RatingDesc] NVARCHAR(20) NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Ratings] PRIMARY KEY ([RatingId])
)
GO
CREATE TABLE [dbo].[Studios] (
    [StudioId] INT IDENTITY(1,1) NOT NULL,
    [Name] NVARCHAR(100) NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Studios] PRIMARY KEY ([StudioId])
)
GO
CREATE TABLE [dbo].[MovieTrailers] (
    [MovieTrailerId] INT IDENTITY(1,1) NOT NULL,
    [MovieInfoId] INT NULL,
    [Title] NVARCHAR(150) NULL,
    [SortTitle] NVARCHAR(150) NULL,
    [Runtime] NVARCHAR(50) NULL,
    [RatingId] INT NULL,
    [StudioId] INT NULL,
    [PostDate] DATETIME NULL,
    [ReleaseDate] DATETIME NULL,
    [DirectorPersonId] INT NULL,
    [Description] TEXT NULL,
    [PosterLocation] NVARCHAR(300) NULL,
    [MovieFolder] NVARCHAR(300) NULL,
    [DateUpdated] DATETIME NULL,
    [Watched] BIT NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_MovieTrailers] PRIMARY KEY ([MovieTrailerId]),
    CONSTRAINT [FK_MovieTrailers_DirectorPersonId] FOREIGN KEY ([DirectorPersonId]) REFERENCES [dbo].[Persons] ([PersonId]),
    CONSTRAINT [FK_MovieTrailers_RatingId] FOREIGN KEY ([RatingId]) REFERENCES [dbo].[Ratings] ([RatingId]),
    CONSTRAINT [FK_MovieTrailers_StudioId] FOREIGN KEY ([StudioId]) REFERENCES [dbo].[Studios] ([StudioId])
)
GO
CREATE TABLE [dbo].[MovieTrailer_Genre] (
    [MovieTrailerId] INT NOT NULL,
    [GenreId] INT NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_MovieTrailer_Genre] PRIMARY KEY ([MovieTrailerId], [GenreId]),
    CONSTRAINT [FK_MovieTrailer_Genre_GenreId] FOREIGN KEY ([GenreId]) REFERENCES [dbo].[Genres] ([GenreId]),
    CONSTRAINT [FK_MovieTrailer_Genre_MovieTrailerId] FOREIGN KEY ([MovieTrailerId]) REFERENCES [dbo].[MovieTrailers] ([MovieTrailerId])
)
GO
CREATE TABLE [dbo].[MovieTrailer_Person] (
    [MovieTrailerId] INT NOT NULL,
    [PersonId] INT NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_MovieTrailer_Person] PRIMARY KEY ([MovieTrailerId], [PersonId]),
    CONSTRAINT [FK_MovieTrailer_Person_MovieTrailerId] FOREIGN KEY ([MovieTrailerId]) REFERENCES [dbo].[MovieTrailers] ([MovieTrailerId]),
    CONSTRAINT [FK_MovieTrailer_Person_PersonId] FOREIGN KEY ([PersonId]) REFERENCES [dbo].[Persons] ([PersonId])
)
GO
CREATE TABLE [dbo].[Series_Genre] (
    [SeriesId] INT NOT NULL,
    [GenreId] INT NOT NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Series_Genre] PRIMARY KEY ([SeriesId], [GenreId]),
    CONSTRAINT [FK_Series_Genre_SeriesId] FOREIGN KEY ([SeriesId]) REFERENCES [dbo].[Series] ([SeriesId]),
    CONSTRAINT [FK_Series_Genre_GenreId] FOREIGN KEY ([GenreId]) REFERENCES [dbo].[Genres] ([GenreId])
)
GO
CREATE TABLE [dbo].[Series_Person] (
    [Series_PersonId] INT IDENTITY(1,1) NOT NULL,
    [SeriesId] INT NOT NULL,
    [PersonId] INT NOT NULL,
    [TVDBId] INT NULL,
    [Role] NVARCHAR(250) NULL,
    [SortOrder] INT NULL,
    [Image] VARCHAR(350) NULL,
    [ImageLocation] NVARCHAR(500) NULL,
    [ModifiedTime] ROWVERSION NOT NULL,
    CONSTRAINT [PK_Series_Person] PRIMARY KEY ([Series_PersonId]),
    CONSTRAINT [FK_Series_Person_SeriesId] FOREIGN KEY ([SeriesId]) REFERENCES [dbo].[Series] ([SeriesId]),
    CONSTRAINT [FK_Series_Person_PersonId] FOREIGN KEY ([PersonId]) REFERENCES [dbo].[Persons] ([PersonId])
)
GO
