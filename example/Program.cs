// A caller of the back end: registers a user and logs in, adds a reader and two books,
// lends one and returns it, then prints the book list and the reader's borrow history.
using System;
using System.Data;
using BLL;
using PublicClass;

namespace Example
{
    class Program
    {
        static void Main()
        {
            // Each business object holds a model in a property, and its methods act on whatever
            // model that property holds when they are called.
            T_User user = new T_User();
            user.User = new UserModel { UserName = "admin", PassWord = "123456", Level = "1" };
            Console.WriteLine("UserInsert: " + user.UserInsert());
            user.User = new UserModel { UserName = "admin", PassWord = "123456" };
            // The new model carries only the name and password; UserLogin() runs before UserID and
            // Level are read, because C# evaluates the concatenation left to right.
            Console.WriteLine("UserLogin: " + user.UserLogin() + ", UserID " + user.User.UserID + ", Level " + user.User.Level);

            T_Reader reader = new T_Reader();
            reader.Reader = new ReaderModel(0, "张三", "R001", "13800000000");
            Console.WriteLine("InsertReader: " + reader.InsertReader());

            T_Book book = new T_Book();
            book.Book = new BookModel(0, "B001", "红楼梦", "曹雪芹");
            Console.WriteLine("InsertBook: " + book.InsertBook());
            book.Book = new BookModel(0, "B002", "西游记", "吴承恩");
            Console.WriteLine("InsertBook: " + book.InsertBook());

            T_Borrow borrow = new T_Borrow();
            // CardID and ManID reuse the card number "R001" and book code "B001" inserted above,
            // so the borrow refers to that reader and book.
            borrow.Borrow = new BorrowModel { CardID = "R001", ManID = "B001", BorrowDate = "2026-12-01" };
            Console.WriteLine("BorrowBook: " + borrow.BorrowBook());
            // Returning uses the same card and book pair as the borrow, with ReturnDate set
            // instead of BorrowDate.
            borrow.Borrow = new BorrowModel { CardID = "R001", ManID = "B001", ReturnDate = "2026-12-10" };
            Console.WriteLine("ReturnBook: " + borrow.ReturnBook());

            Console.WriteLine("Books:");
            Print(book.SelectBook());
            DataTable readers = reader.SelectReader("R001");
            // Rows[0] throws if SelectReader found no reader for "R001".
            Console.WriteLine("Borrow history of " + readers.Rows[0]["ReaderName"] + ":");
            // The history is looked up by the ReaderID read from the selected row, converted to a
            // string.
            Print(reader.ReturnReaderDetail(readers.Rows[0]["ReaderID"].ToString()));
        }

        static void Print(DataTable table)
        {
            // ItemArray lists the row's values in column order, and a DBNull value joins as an
            // empty string.
            foreach (DataRow row in table.Rows)
                Console.WriteLine("  " + string.Join(" | ", row.ItemArray));
        }
    }
}
