/*
 * Holds one groove machining step: its sequence number, end point, cutter diameter, end angle,
 * parent marker, groove type code and face code. Values pass through unchanged. Each setter writes
 * its field and then calls OnPropertyChanged with the property's name.
 */
namespace TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel
{
    public class LineMachiningModel : BaseModel
    {
        #region Property



        /// <summary>
        /// Held as an int, so one instance carries a single sequence number, which defaults to 0.
        /// The combined form in the summary, with several numbers and a slash, cannot be stored in
        /// this property.
        /// </summary>
        private int _lineID;
        /// <summary>
        /// 槽序号	整数	 1 2 4／1 3	 表示加在正面槽孔槽序号1，2	，反面槽孔槽序号4，3
        /// </summary>
        public int LineID
        {
            get { return _lineID; }
            set
            {
                _lineID = value;
                OnPropertyChanged("LineID");
            }
        }

        private double _endX;
        /// <summary>
        /// X终点坐标
        /// </summary>
        public double EndX
        {
            get { return _endX; }
            set
            {
                _endX = value;
                OnPropertyChanged("EndX");
            }
        }

        private double _endY;
        /// <summary>
        /// Y终点坐标	 X方向距板件左下角为基准 
        /// </summary>
        public double EndY
        {
            get { return _endY; }
            set
            {
                _endY = value;
                OnPropertyChanged("EndY");
            }
        }

        private double _thickness;
        /// <summary>
        /// 封边铣刀直径 用于B轴计算	0
        /// </summary>
        public double Thickness
        {
            get { return _thickness; }
            set
            {
                _thickness = value;
                OnPropertyChanged("Thickness");
            }
        }

        /// <summary>
        /// A plain double with no unit conversion or normalisation; for example, 370 stays 370 and
        /// is not reduced to 10.
        /// </summary>
        private double _angle;
        /// <summary>
        /// 终点与水平线夹角	小数	0
        /// </summary>
        public double Angle
        {
            get { return _angle; }
            set
            {
                _angle = value;
                OnPropertyChanged("Angle");
            }
        }

        private string _parentId;
        /// <summary>
        /// 父节点信息，本身上下件标识	有且只有基板吊柜板件上下件有正反面之分
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                OnPropertyChanged("ParentId");
            }
        }

        /// <summary>
        /// GrooveType and Face are strings holding numeric codes, compared as text. Unlike
        /// HoleMachiningModel and SlotMachiningModel, this class maps no codes to labels.
        /// </summary>
        private string _grooveType;
        /// <summary>
        /// 槽类型 1直线槽 2圆弧槽 6开孔 7八字孔
        /// </summary>
        public string GrooveType
        {
            get { return _grooveType; }
            set
            {
                _grooveType = value;
                OnPropertyChanged("GrooveType");
            }
        }

        private string _face;
        /// <summary>
        /// 槽面法向量	1外侧正面 2外侧背面 3内侧正面 4内侧反面 目前只有柜子的大板才有
        /// </summary>
        public string Face
        {
            get { return _face; }
            set
            {
                _face = value;
                OnPropertyChanged("Face");
            }
        } 
        #endregion
    }
}
