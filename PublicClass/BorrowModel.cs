/*
 * Holds one borrowing record: an integer ID, a CardID, a ManID and the borrow and return dates,
 * each passed through a property with no checks.
 */
namespace PublicClass
{
    public class BorrowModel
    {
        private int _BorrowID;

        private string _CardID;

        private string _ManID;

        private string _BorrowDate;

        private string _ReturnDate;




        /// <summary>
        /// Sets nothing, so BorrowID starts at 0 and every string property reads null until
        /// assigned.
        /// </summary>
        public BorrowModel()
        {

        }


        public int BorrowID
        {
            get { return _BorrowID; }
            set { _BorrowID = value; }
        }

        public string CardID
        {
            get { return _CardID; }
            set { _CardID = value; }
        }

        public string ManID
        {
            get { return _ManID; }
            set { _ManID = value; }
        }

        /// <summary>
        /// Kept as plain strings, so no date format is parsed or enforced here.
        /// </summary>
        public string BorrowDate
        {
            get { return _BorrowDate; }
            set { _BorrowDate = value; }
        }

        public string ReturnDate
        {
            get { return _ReturnDate; }
            set { _ReturnDate = value; }
        }








    }
}
