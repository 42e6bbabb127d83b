using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using BLL;
using PublicClass;
using Xunit;

namespace Tests
{
    // Every job of the back end, through BLL as a caller uses it, against the SQL Server
    // stand-in started here on the schema script (port 14331, as in App.config).
    public class BackEndTests
    {
        /// <summary>
        /// A static constructor runs once, before the first instance is made. The listener
        /// therefore starts once even though xUnit builds a new BackEndTests for every test.
        /// Library.sql must sit in the output folder.
        /// </summary>
        static BackEndTests()
        {
            SqlServer.Program.Start(14331, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Library.sql")));
        }

        static T_Book Book(string manId, string name = "书", string writer = "作者")
        {
            return new T_Book { Book = new BookModel(0, manId, name, writer) };
        }

        static T_Reader Reader(string cardId, string name = "读者")
        {
            return new T_Reader { Reader = new ReaderModel(0, name, cardId, "123") };
        }

        static int Borrow(string cardId, string manId)
        {
            return new T_Borrow { Borrow = new BorrowModel { CardID = cardId, ManID = manId, BorrowDate = "2026-12-01" } }.BorrowBook();
        }

        static int Return(string cardId, string manId)
        {
            return new T_Borrow { Borrow = new BorrowModel { CardID = cardId, ManID = manId, ReturnDate = "2026-12-10" } }.ReturnBook();
        }

        static T_User User(string name, string password, string level = "1")
        {
            return new T_User { User = new UserModel { UserName = name, PassWord = password, Level = level } };
        }

        [Fact]
        public void Book_catalogue()
        {
            T_Book book = Book("C-100", "三国演义", "罗贯中");
            Assert.Equal(1, book.InsertBook());
            // The ID is read back rather than assumed, because other tests may already have added
            // books to the shared database.
            int bookId = (int)book.SelectBook("C-100").Rows[0]["BookID"];
            // Searching BookName for "三国" is expected to find "三国演义", so this search matches part
            // of the name.
            Assert.Equal("罗贯中", book.SelectBook("三国", "BookName").Rows[0]["Writer"]);
            Assert.Contains(book.SelectBook().Rows.Cast<DataRow>(), r => (int)r["BookID"] == bookId);

            // A model holding only BookID is enough for SelectBookID, which is expected to fill
            // ManID, BookName and Writer back into book.Book.
            book.Book = new BookModel { BookID = bookId };
            book.SelectBookID();
            Assert.Equal(("C-100", "三国演义", "罗贯中"), (book.Book.ManID, book.Book.BookName, book.Book.Writer));

            book.Book.BookName = "三国志";
            Assert.Equal(1, book.UpdateBook());
            Assert.Equal("三国志", book.SelectBook("C-100").Rows[0]["BookName"]);
            Assert.Equal(1, book.DeleteBook());
            Assert.Empty(book.SelectBook("C-100").Rows);
            Assert.Equal(0, book.DeleteBook());
        }

        [Fact]
        public void Readers()
        {
            T_Reader reader = Reader("R-100", "李四");
            Assert.Equal(1, reader.InsertReader());
            int readerId = (int)reader.SelectReader("R-100").Rows[0]["ReaderID"];
            // SelectReader takes the column first and the text second, the opposite order of
            // SelectBook's two-argument form.
            Assert.Equal("R-100", reader.SelectReader("ReaderName", "李").Rows[0]["CardID"]);
            Assert.Contains(reader.SelectReader().Rows.Cast<DataRow>(), r => (int)r["ReaderID"] == readerId);

            reader.Reader = new ReaderModel { ReaderID = readerId };
            reader.SelectReaderID();
            Assert.Equal(("R-100", "李四", "123"), (reader.Reader.CardID, reader.Reader.ReaderName, reader.Reader.Tel));

            reader.Reader.Tel = "456";
            Assert.Equal(1, reader.UpdateReader());
            Assert.Equal("456", reader.SelectReader("R-100").Rows[0]["Tel"]);
            Assert.Equal(1, reader.DeleteReader());
            Assert.Empty(reader.SelectReader("R-100").Rows);
        }

        [Fact]
        public void Lend_and_return_a_book()
        {
            Reader("R-200").InsertReader();
            Book("L-200").InsertBook();
            // Expected codes: 3 for a granted lend, 2 while this card already holds this book, and
            // 3 for the return that closes the lend. After that the same book can be lent again,
            // with 3.
            Assert.Equal(3, Borrow("R-200", "L-200"));
            Assert.Equal(2, Borrow("R-200", "L-200"));
            Assert.Equal(3, Return("R-200", "L-200"));
            Assert.Equal(3, Borrow("R-200", "L-200"));
        }

        [Fact]
        public void Borrow_history_of_a_reader_and_of_a_book()
        {
            T_Reader reader = Reader("R-300", "王五");
            reader.InsertReader();
            T_Book book = Book("H-300", "水浒传");
            book.InsertBook();
            Borrow("R-300", "H-300");
            Return("R-300", "H-300");

            DataRow byReader = reader.ReturnReaderDetail(reader.SelectReader("R-300").Rows[0]["ReaderID"].ToString()).Rows.Cast<DataRow>().Single();
            Assert.Equal(("水浒传", "2026-12-01", "2026-12-10"), (byReader["BookName"], byReader["BorrowDate"], byReader["ReturnDate"]));
            DataRow byBook = book.ReturnBookDetail(book.SelectBook("H-300").Rows[0]["BookID"].ToString()).Rows.Cast<DataRow>().Single();
            Assert.Equal("王五", byBook["ReaderName"]);
        }

        [Fact]
        public void Log_in()
        {
            // The account is made with level "2", then logged in through a model with an empty
            // level. The UserID and level read afterwards show that UserLogin fills them in.
            User("login", "secret", "2").UserInsert();
            T_User user = User("login", "secret", "");
            Assert.Equal(0, user.UserLogin());
            Assert.True(user.User.UserID > 0);
            Assert.Equal("2", user.User.Level);
            // Expected codes: 0 on success, -1 for an unknown user name, and 100 for a known name
            // with the wrong password.
            Assert.Equal(-1, User("nobody", "secret").UserLogin());
            Assert.Equal(100, User("login", "wrong").UserLogin());
        }

        [Fact]
        public void User_accounts()
        {
            T_User user = User("clerk", "pw");
            Assert.Equal(1, user.UserInsert());
            int userId = (int)user.UserSelect("clerk").Rows[0]["UserID"];
            Assert.Contains(user.UserSelect().Rows.Cast<DataRow>(), r => (int)r["UserID"] == userId);

            user.User = new UserModel { UserID = userId };
            user.SelectUserID();
            Assert.Equal(("clerk", "pw", "1"), (user.User.UserName, user.User.PassWord, user.User.Level));

            // An update to level "-1" is expected to change nothing and return 0, while level "3"
            // is stored.
            user.User.Level = "-1";
            Assert.Equal(0, user.UserUpdate());
            user.User.Level = "3";
            Assert.Equal(1, user.UserUpdate());
            Assert.Equal("3", user.UserSelect("clerk").Rows[0]["Level"]);
            Assert.Equal(1, user.UserDelete());
            Assert.Empty(user.UserSelect("clerk").Rows);
        }

        [Fact]
        public void Adding_an_existing_key_gives_minus_one()
        {
            Assert.Equal(1, Book("D-400").InsertBook());
            Assert.Equal(-1, Book("D-400").InsertBook());
            Assert.Equal(1, Reader("R-400").InsertReader());
            Assert.Equal(-1, Reader("R-400").InsertReader());
            Assert.Equal(1, User("twice", "pw").UserInsert());
            Assert.Equal(-1, User("twice", "pw").UserInsert());
        }

        [Fact]
        public void Lending_and_returning_refuse_unknown_cards_books_and_borrows()
        {
            Reader("R-500").InsertReader();
            Book("E-500").InsertBook();
            // An unknown card gives -1 for both lend and return, while an unknown book gives 1.
            // Returning a book this card never borrowed gives 2.
            Assert.Equal(-1, Borrow("R-NONE", "E-500"));
            Assert.Equal(1, Borrow("R-500", "E-NONE"));
            Assert.Equal(-1, Return("R-NONE", "E-500"));
            Assert.Equal(1, Return("R-500", "E-NONE"));
            Assert.Equal(2, Return("R-500", "E-500"));
        }

        [Fact]
        public void A_search_on_an_unknown_column_throws_the_DAL_exception()
        {
            Exception e = Assert.Throws<Exception>(() => Book("F-600").SelectBook("x", "NoSuchColumn"));
            Assert.Equal("检索数据发生错误", e.Message);
            Assert.IsType<SqlException>(e.InnerException);
        }
    }
}
