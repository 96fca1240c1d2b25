-- Test data: the part of the My Movies database that the movie source reads, with three titles.
-- $(MoviesFolder) is the folder that holds the titles' disc folders.
CREATE DATABASE [My Movies]
GO
USE [My Movies]
GO
CREATE TABLE [dbo].[tblTitles] (
    [intId] INT NOT NULL PRIMARY KEY,
    [nvcOriginalTitle] NVARCHAR(255) NULL,
    [nvcSortTitle] NVARCHAR(255) NULL,
    [ntxDescription] NTEXT NULL,
    [intRuntime] INT NULL,
    [intCertification] INT NULL,
    [nvcCertificationCause] NVARCHAR(255) NULL,
    [intRating] INT NULL,
    [datDVDRelease] DATETIME NULL,
    [nvcIMDB] NVARCHAR(50) NULL,
    [nvcTrailerUrl] NVARCHAR(500) NULL,
    [bitWatched] BIT NOT NULL,
    [datAdded] DATETIME NULL,
    [intDirector] INT NULL
)
CREATE TABLE [dbo].[tblPersons] ([intId] INT NOT NULL PRIMARY KEY, [nvcName] NVARCHAR(255) NULL)
CREATE TABLE [dbo].[tblGenres] ([intId] INT NOT NULL PRIMARY KEY, [nvcLocalizedName] NVARCHAR(255) NULL)
CREATE TABLE [dbo].[tblStudios] ([intId] INT NOT NULL PRIMARY KEY, [nvcName] NVARCHAR(255) NULL)
CREATE TABLE [dbo].[tblCategories] ([intId] INT NOT NULL PRIMARY KEY, [nvcName] NVARCHAR(255) NULL)
CREATE TABLE [dbo].[tblDiscs] ([intId] INT NOT NULL PRIMARY KEY, [intTitle] INT NOT NULL, [nvcLocation] NVARCHAR(500) NULL)
CREATE TABLE [dbo].[tblTitleGenre] ([intTitle] INT NOT NULL, [intGenre] INT NOT NULL)
CREATE TABLE [dbo].[tblTitleStudios] ([intTitle] INT NOT NULL, [intStudio] INT NOT NULL, [intSort] INT NOT NULL)
CREATE TABLE [dbo].[tblTitlePerson] ([intTitle] INT NOT NULL, [intPerson] INT NOT NULL, [intType] INT NOT NULL, [nvcCharacter] NVARCHAR(255) NULL, [intSort] INT NOT NULL)
CREATE TABLE [dbo].[tblTitleCategory] ([intTitle] INT NOT NULL, [intCategory] INT NOT NULL)
CREATE TABLE [dbo].[tblTitleSeries] ([intTitle] INT NOT NULL, [intTitleSerie] INT NOT NULL, [bitExcludeHolder] BIT NOT NULL)
GO
INSERT INTO [dbo].[tblPersons] VALUES (1, N'Ridley Scott'), (2, N'James Cameron'), (3, N'Sigourney Weaver'), (4, N'Al Pacino')
INSERT INTO [dbo].[tblGenres] VALUES (1, N'Horror'), (2, N'Science-Fiction'), (3, N'Crime')
INSERT INTO [dbo].[tblStudios] VALUES (1, N'20th Century Fox'), (2, N'Warner Bros.')
INSERT INTO [dbo].[tblCategories] VALUES (1, N'Classics')
INSERT INTO [dbo].[tblTitles] VALUES
    (1, N'Alien', N'Alien', N'In space no one can hear you scream.', 117, 6, N'Violence', 8, '1999-10-05', N'tt0078748', NULL, 0, '2009-01-02', 1),
    (2, N'Aliens', N'Aliens', N'This time it''s war.', 137, 6, NULL, 9, '2000-01-25', N'tt0090605', NULL, 0, '2009-01-03', 2),
    (3, N'Heat', N'Heat', NULL, 170, 4, NULL, 8, NULL, NULL, NULL, 1, NULL, NULL)
INSERT INTO [dbo].[tblDiscs] VALUES (1, 1, N'$(MoviesFolder)/Alien'), (2, 2, N'$(MoviesFolder)/Aliens'), (3, 3, N'')
INSERT INTO [dbo].[tblTitleGenre] VALUES (1, 1), (1, 2), (2, 2), (3, 3)
INSERT INTO [dbo].[tblTitleStudios] VALUES (1, 1, 0), (2, 1, 0), (3, 2, 0)
INSERT INTO [dbo].[tblTitlePerson] VALUES (1, 3, 1, N'Ripley', 1), (2, 3, 1, N'Ripley', 1), (3, 4, 1, N'Vincent Hanna', 1)
INSERT INTO [dbo].[tblTitleCategory] VALUES (1, 1), (3, 1)
INSERT INTO [dbo].[tblTitleSeries] VALUES (1, 2, 0)
GO
