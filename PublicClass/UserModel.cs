/*
 * Holds one user account's ID, name, password and level as plain get/set properties that check no
 * values. BLL's T_User carries it, and the tests fill it.
 */
namespace PublicClass
{
    public class UserModel
    {
        private int _UserID;

        private string _UserName;

        private string _PassWord;

        private string _Level;

        /// <summary>
        /// The strings start as "" rather than null and UserID as 0, so a fresh model can be read
        /// before any property is set.
        /// </summary>
        public UserModel()
        {
            _UserID = 0;
            _UserName = "";
            _PassWord = "";
            _Level = "";
        }

        public int UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string PassWord
        {
            get { return _PassWord; }
            set { _PassWord = value; }
        }

        public string Level
        {
            get { return _Level; }
            set { _Level = value; }
        }
    }
}
