/*
 * Pairs an integer Id with a string Name through plain properties backed by protected fields that
 * subclasses can read and set directly.
 */
namespace TELNERIX.MCS.Common
{
    public class ComboBoxHelper
    {
        protected int _Id;

        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        protected string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
