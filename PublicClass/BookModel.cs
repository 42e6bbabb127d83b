/*
 * Holds one book record in memory: an integer ID, a ManID string, a name and a writer, each read
 * and written through a property with no checks.
 */
namespace PublicClass
{
    public class BookModel
    {
        private int _BookID;

        private string _ManID;

        private string _BookName;

        private string _Writer;


        /// <summary>
        /// Starts with ID 0 and empty strings, so every property reads non-null until a setter
        /// assigns null.
        /// </summary>
        public BookModel()
        {
            _BookID = 0;
            _ManID = "";
            _BookName = "";
            _Writer = "";
        }
        /// <summary>
        /// Copies the four arguments as given, in field order.
        /// </summary>
        public BookModel(int bookid,string manid,string bookname,string writer)
        {
            _BookID = bookid;
            _ManID = manid;
            _BookName = bookname;
            _Writer = writer;
        }

        public int BookID
        {
            get { return _BookID; }
            set { _BookID = value; }
        }

        public string ManID
        {
            get { return _ManID; }
            set { _ManID = value; }
        }

        public string BookName
        {
            get { return _BookName; }
            set { _BookName = value; }
        }
        public string Writer
        {
            get { return _Writer; }
            set { _Writer = value; }
        }



    }
}
