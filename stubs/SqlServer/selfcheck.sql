-- Self-check of the SQL Server stand-in (not the project's schema): load it with
--   dotnet bin/Release/net10.0/SqlServerStandIn.dll --port 14330 --data /tmp/sqlcheck --init SelfCheck=selfcheck.sql
-- and query it with any SqlClient program.
CREATE TABLE [dbo].[tblGender](
	[Display] [bit] NOT NULL CONSTRAINT [DF_tblGender_Display] DEFAULT ((1)),
	[GenderCode] [int] IDENTITY(1,1) NOT NULL,
	[GenderName] [nvarchar](10) COLLATE Chinese_PRC_CI_AS NULL,
	[Born] [datetime] NULL,
	[Weight] [float] NULL,
	[Pic] [varbinary](max) NULL,
 CONSTRAINT [PK_tblGender] PRIMARY KEY CLUSTERED ([GenderCode] ASC) WITH (PAD_INDEX = OFF) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
GO
CREATE TABLE [dbo].[tblLog](
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[What] [nvarchar](50) NOT NULL,
	[Code] [int] NULL,
	[Name] [nvarchar](10) NULL,
	[QcMonth] [nvarchar](10) NULL
)
GO
ALTER TABLE [dbo].[tblLog] ADD CONSTRAINT [DF_tblLog_QcMonth] DEFAULT ('') FOR [QcMonth]
GO
CREATE VIEW [dbo].[GenderView] AS
SELECT GenderCode, GenderName + N'!' AS Shout FROM dbo.tblGender WHERE Display = 1
GO
CREATE PROCEDURE [dbo].[Gender]
AS
	SET NOCOUNT ON
	SELECT * FROM tblGender
GO
CREATE PROCEDURE dbo.AddGender @Name nvarchar(10), @Code int OUTPUT
AS
BEGIN
	IF EXISTS (SELECT * FROM tblGender WHERE GenderName = @Name)
	BEGIN
		RAISERROR('GenderExists', 16, 1)
		RETURN 1
	END
	INSERT INTO tblGender (GenderName) VALUES (@Name)
	SET @Code = SCOPE_IDENTITY()
	RETURN 0
END
GO
CREATE TRIGGER [dbo].[trGender] ON [dbo].[tblGender] AFTER INSERT, UPDATE, DELETE
AS
BEGIN
	SET NOCOUNT ON
	INSERT INTO tblLog (What, Code, Name) SELECT 'ins', GenderCode, GenderName FROM inserted
	INSERT INTO tblLog (What, Code, Name) SELECT 'del', GenderCode, GenderName FROM deleted
	UPDATE l SET Name = i.GenderName + '*' FROM tblLog l INNER JOIN inserted i ON l.Code = i.GenderCode WHERE l.What = 'ins'
END
GO
INSERT INTO tblGender (Display, GenderName, Born, Weight) VALUES ('True', N'Male', '2024-1-5 08:30:00.000', 1.5)
INSERT INTO tblGender VALUES (0, N'Female', '2023-12-31', 2.25, 0x0102)
GO
