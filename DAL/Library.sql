-- 图书借阅数据库: the tables, view and stored procedures that the DAL calls
CREATE TABLE T_Book(BookID int identity(1,1) primary key, ManID nvarchar(20), BookName nvarchar(50), Writer nvarchar(50))
GO
CREATE TABLE T_Reader(ReaderID int identity(1,1) primary key, CardID nvarchar(20), ReaderName nvarchar(50), Tel nvarchar(20))
GO
CREATE TABLE T_Borrow(BorrowID int identity(1,1) primary key, CardID nvarchar(20), ManID nvarchar(20), BorrowDate nvarchar(20), ReturnDate nvarchar(20))
GO
CREATE TABLE T_User(UserID int identity(1,1) primary key, UserName nvarchar(20), PassWord nvarchar(20), Level nvarchar(10))
GO
CREATE VIEW V_BORROW AS
SELECT T_Reader.ReaderID, T_Reader.CardID, T_Reader.ReaderName, T_Book.BookID, T_Book.ManID, T_Book.BookName, T_Borrow.BorrowDate, T_Borrow.ReturnDate
FROM T_Borrow JOIN T_Reader ON T_Borrow.CardID = T_Reader.CardID JOIN T_Book ON T_Borrow.ManID = T_Book.ManID
GO
CREATE PROCEDURE T_Book_Select AS SELECT * FROM T_Book
GO
CREATE PROCEDURE T_Book_SelectManID @ManID nvarchar(20) AS SELECT * FROM T_Book WHERE ManID = @ManID
GO
CREATE PROCEDURE T_Book_SelectID @ManID nvarchar(20) AS SELECT * FROM T_Book WHERE ManID = @ManID
GO
CREATE PROCEDURE T_Book_SelectBookID @BookID int AS SELECT * FROM T_Book WHERE BookID = @BookID
GO
CREATE PROCEDURE T_Book_Insert @ManID nvarchar(20), @BookName nvarchar(50), @Writer nvarchar(50)
AS INSERT INTO T_Book(ManID, BookName, Writer) VALUES(@ManID, @BookName, @Writer)
GO
CREATE PROCEDURE T_Book_Update @BookID int, @BookName nvarchar(50), @Writer nvarchar(50)
AS UPDATE T_Book SET BookName = @BookName, Writer = @Writer WHERE BookID = @BookID
GO
CREATE PROCEDURE T_Book_Delete @BookID int AS DELETE FROM T_Book WHERE BookID = @BookID
GO
CREATE PROCEDURE T_Reader_SelectAll AS SELECT * FROM T_Reader
GO
CREATE PROCEDURE T_Reader_Search @CardID nvarchar(20) AS SELECT * FROM T_Reader WHERE CardID = @CardID
GO
CREATE PROCEDURE T_Reader_SelectCardID @CardID nvarchar(20) AS SELECT * FROM T_Reader WHERE CardID = @CardID
GO
CREATE PROCEDURE T_Reader_SelectReaderID @ReaderID int AS SELECT * FROM T_Reader WHERE ReaderID = @ReaderID
GO
CREATE PROCEDURE T_READER_Insert @CardID nvarchar(20), @ReaderName nvarchar(50), @Tel nvarchar(20)
AS INSERT INTO T_Reader(CardID, ReaderName, Tel) VALUES(@CardID, @ReaderName, @Tel)
GO
CREATE PROCEDURE T_Reader_Update @ReaderID int, @ReaderName nvarchar(50), @Tel nvarchar(20)
AS UPDATE T_Reader SET ReaderName = @ReaderName, Tel = @Tel WHERE ReaderID = @ReaderID
GO
CREATE PROCEDURE T_Reader_Delete @ReaderID int AS DELETE FROM T_Reader WHERE ReaderID = @ReaderID
GO
CREATE PROCEDURE T_BORROW_Insert @CardID nvarchar(20), @ManID nvarchar(20), @BorrowDate nvarchar(20) AS INSERT INTO T_Borrow(CardID, ManID, BorrowDate) VALUES(@CardID, @ManID, @BorrowDate)
GO
CREATE PROCEDURE T_BORROW_Update @CardID nvarchar(20), @ManID nvarchar(20), @ReturnDate nvarchar(20) AS UPDATE T_Borrow SET ReturnDate = @ReturnDate WHERE CardID = @CardID AND ManID = @ManID AND ReturnDate IS NULL
GO
CREATE PROCEDURE T_User_Select @UserName nvarchar(20) AS SELECT * FROM T_User WHERE UserName = @UserName
GO
CREATE PROCEDURE T_User_SelectAll AS SELECT * FROM T_User
GO
CREATE PROCEDURE T_User_SelectUser @UserName nvarchar(20) AS SELECT * FROM T_User WHERE UserName = @UserName
GO
CREATE PROCEDURE T_User_SearchUserID @UserID int AS SELECT * FROM T_User WHERE UserID = @UserID
GO
CREATE PROCEDURE T_User_Insert @UserName nvarchar(20), @UserPwd nvarchar(20), @Level nvarchar(10)
AS INSERT INTO T_User(UserName, PassWord, Level) VALUES(@UserName, @UserPwd, @Level)
GO
CREATE PROCEDURE T_User_UpdateUser @ID int, @PassWord nvarchar(20), @Level nvarchar(10)
AS UPDATE T_User SET PassWord = @PassWord, Level = @Level WHERE UserID = @ID
GO
CREATE PROCEDURE T_User_DeleteUser @ID int AS DELETE FROM T_User WHERE UserID = @ID
GO
CREATE PROCEDURE V_Borrow_SelectReturnDate @ID nvarchar(20) AS SELECT ReturnDate FROM V_BORROW WHERE ManID = @ID
GO
CREATE PROCEDURE V_Borrow_SelectDate @ManID nvarchar(20), @CardID nvarchar(20)
AS SELECT ReturnDate FROM V_BORROW WHERE ManID = @ManID AND CardID = @CardID
GO
CREATE PROCEDURE V_BORROW_Select @ReaderID int AS SELECT * FROM V_BORROW WHERE ReaderID = @ReaderID
GO
CREATE PROCEDURE V_BORROW_Select2 @BookID int AS SELECT * FROM V_BORROW WHERE BookID = @BookID
GO
