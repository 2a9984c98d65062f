/*
 * Holds one part's values: fifteen doubles, the bool rotateZAndMoveW, the long SubLevel and
 * thirteen strings. Each property keeps a private field, and its setter stores the value, then
 * passes the property's exact name to OnPropertyChanged. No setter validates, rounds or compares,
 * so equal, negative or NaN input is stored and still notifies. No property is computed from
 * another, so each value must be set on its own, and every field starts at its type default: 0,
 * false or null.
 */
using TELNERIX.MCS.UI.ViewModels.ViewModelBase;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel
{
    public class PartModel : BaseModel
    {

        /// <summary>
        /// W, D and H are independent doubles; nothing keeps them positive or orders them, so W set
        /// to -5 stays -5.
        /// </summary>
        private double _W;
        public double W
        {
            get { return _W; }
            set
            {


                // The assignment runs before the notification, so anything OnPropertyChanged
                // triggers already reads the new value.
                _W = value;
                this.OnPropertyChanged("W");

            }
        }

        private double _D;
        public double D
        {
            get { return _D; }
            set
            {
                _D = value;
                this.OnPropertyChanged("D");

            }
        }

        private double _H;
        public double H
        {
            get { return _H; }
            set
            {

                _H = value;
                this.OnPropertyChanged("H");

            }
        }
        /// <summary>
        /// PX, PY and PZ are three separate doubles; changing one never adjusts the others.
        /// </summary>
        private double _PX;
        public double PX
        {
            get { return _PX; }
            set
            {

                _PX = value;
                this.OnPropertyChanged("PX");

            }
        }
        private double _PY;
        public double PY
        {
            get { return _PY; }
            set
            {

                _PY = value;
                this.OnPropertyChanged("PY");

            }
        }
        private double _PZ;
        public double PZ
        {
            get { return _PZ; }
            set
            {

                _PZ = value;
                this.OnPropertyChanged("PZ");

            }
        }
        /// <summary>
        /// RX, RY and RZ are stored as given with no wrapping or unit conversion, so 450 stays 450
        /// rather than becoming 90.
        /// </summary>
        private double _RX;
        public double RX
        {
            get { return _RX; }
            set
            {

                _RX = value;
                this.OnPropertyChanged("RX");

            }
        }
        private double _RY;
        public double RY
        {
            get { return _RY; }
            set
            {

                _RY = value;
                this.OnPropertyChanged("RY");

            }
        }
        private double _RZ;
        public double RZ
        {
            get { return _RZ; }
            set
            {

                _RZ = value;
                this.OnPropertyChanged("RZ");

            }
        }
        /// <summary>
        /// BLM, BRM, BUM, BDM, BFM and BBM follow the same store-then-notify pattern, each
        /// defaulting to 0.
        /// </summary>
        private double _BLM;
        public double BLM
        {
            get { return _BLM; }
            set
            {

                _BLM = value;
                this.OnPropertyChanged("BLM");

            }
        }
        private double _BRM;
        public double BRM
        {
            get { return _BRM; }
            set
            {

                _BRM = value;
                this.OnPropertyChanged("BRM");

            }
        }
        private double _BUM;
        public double BUM
        {
            get { return _BUM; }
            set
            {

                _BUM = value;
                this.OnPropertyChanged("BUM");

            }
        }
        private double _BDM;
        public double BDM
        {
            get { return _BDM; }
            set
            {

                _BDM = value;
                this.OnPropertyChanged("BDM");

            }
        }
        private double _BFM;
        public double BFM
        {
            get { return _BFM; }
            set
            {

                _BFM = value;
                this.OnPropertyChanged("BFM");

            }
        }
        private double _BBM;
        public double BBM
        {
            get { return _BBM; }
            set
            {

                _BBM = value;
                this.OnPropertyChanged("BBM");

            }
        }




        /// <summary>
        /// Defaults to false; the setter only stores the flag and notifies, leaving RZ and W
        /// unchanged.
        /// </summary>
        private bool _rotateZAndMoveW;
        public bool rotateZAndMoveW
        {
            get { return _rotateZAndMoveW; }
            set
            {


                _rotateZAndMoveW = value;
                this.OnPropertyChanged("rotateZAndMoveW");

            }
        }

        /// <summary>
        /// BZG is a string amid the doubles, so numeric text stored here is never converted; 12
        /// arrives as the text 12.
        /// </summary>
        private string _BZG;
        public string BZG
        {
            get { return _BZG; }
            set
            {
                _BZG = value;
                this.OnPropertyChanged("BZG");

            }
        }









        /// <summary>
        /// Lower-case names such as type and name are notified with that exact casing, so a
        /// listener comparing names case-sensitively must use type, not Type.
        /// </summary>
        private string _type;
        public string type
        {
            get { return _type; }
            set
            {


                _type = value;
                this.OnPropertyChanged("type");

            }
        }
        private string _name;
        public string name
        {
            get { return _name; }
            set
            {


                _name = value;
                this.OnPropertyChanged("name");

            }
        }
        /// <summary>
        /// ID and UID are two separate strings; nothing here keeps them equal, unique or non-null.
        /// </summary>
        private string _ID;
        public string ID
        {
            get { return _ID; }
            set
            {

                _ID = value;
                this.OnPropertyChanged("ID");

            }
        }


        /// <summary>
        /// materialId, BasicMaterial and Material are unrelated fields; setting one leaves the
        /// others null until they are set too.
        /// </summary>
        private string _materialId;
        public string materialId
        {
            get { return _materialId; }
            set
            {

                _materialId = value;
                this.OnPropertyChanged("materialId");
            }
        }

        private string _BasicMaterial;
        public string BasicMaterial
        {
            get { return _BasicMaterial; }
            set
            {

                _BasicMaterial = value;
                this.OnPropertyChanged("BasicMaterial");
            }
        }


        private string _subType;
        public string subType
        {
            get { return _subType; }
            set
            {

                _subType = value;
                this.OnPropertyChanged("subType");
            }
        }
        private string _Material;
        public string Material
        {
            get { return _Material; }
            set
            {

                _Material = value;
                this.OnPropertyChanged("Material");
            }
        }
        /// <summary>
        /// imagePath is stored as given and is not checked for existence or format.
        /// </summary>
        private string _imagePath;
        public string imagePath
        {
            get { return _imagePath; }
            set
            {


                _imagePath = value;
                this.OnPropertyChanged("imagePath");
            }
        }
        /// <summary>
        /// PartNumber accepts any text, including empty.
        /// </summary>
        private string _PartNumber;
        public string PartNumber
        {
            get { return _PartNumber; }
            set
            {

                _PartNumber = value;
                this.OnPropertyChanged("PartNumber");
            }
        }
        private string _UID;
        public string UID
        {
            get { return _UID; }
            set
            {
                _UID = value;
                this.OnPropertyChanged("UID");
            }
        }
        /// <summary>
        /// SubLevel is a long, so it holds any 64-bit value, negatives included, with no range
        /// check.
        /// </summary>
        private long _SubLevel;
        public long SubLevel
        {
            get { return _SubLevel; }
            set
            {
                _SubLevel = value;
                this.OnPropertyChanged("SubLevel");
            }
        }

        /// <summary>
        /// leafType, subType and subType2 are independent strings with no relation enforced between
        /// them.
        /// </summary>
        private string _leafType;
        public string leafType
        {
            get { return _leafType; }
            set
            {
                _leafType = value;
                this.OnPropertyChanged("leafType");
            }
        }

        /// <summary>
        /// Any new property should repeat the same pattern, keeping the name literal identical to
        /// the property name.
        /// </summary>
        private string _subType2;
        public string subType2
        {
            get { return _subType2; }
            set
            {
                _subType2 = value;
                this.OnPropertyChanged("subType2");
            }
        }





    }
}
