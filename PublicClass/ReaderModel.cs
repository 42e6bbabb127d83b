/*
 * Holds one reader record: an integer ID, a CardID, a name and a phone number, stored as given
 * through properties with no checks.
 */
namespace PublicClass
{
    public class ReaderModel
    {
        private int _ReaderID;

        private string _CardID;

        private string _ReaderName;

        private string _Tel;

        /// <summary>
        /// Starts with ID 0 and empty strings, so no property reads null unless a setter assigns
        /// it.
        /// </summary>
        public ReaderModel()
        {
            _ReaderID = 0;
            _ReaderName = "";
            _CardID = "";
            _Tel = "";
        }

        /// <summary>
        /// Takes the name before the card ID, unlike the field order; for example (1, "N", "C01",
        /// "T") sets ReaderName to "N" and CardID to "C01".
        /// </summary>
        public ReaderModel(int readerid,string readername,string cardid,string tel)
        {
            _ReaderID = readerid;
            _ReaderName = readername;
            _CardID = cardid;
            _Tel = tel;
        }


        

        public int ReaderID
        {
            get { return _ReaderID; }
            set { _ReaderID = value; }
        }

        public string CardID
        {
            get { return _CardID; }
            set { _CardID = value; }
        }

        public string ReaderName
        {
            get { return _ReaderName; }
            set { _ReaderName = value; }
        }

        public string Tel
        {
            get { return _Tel; }
            set { _Tel = value; }
        }

       

       



    }
}
