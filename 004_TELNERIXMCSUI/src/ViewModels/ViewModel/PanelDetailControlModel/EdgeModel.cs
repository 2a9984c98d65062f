/*
 * Describes one edge entry of a panel as a bindable record: face and sequence code, thickness,
 * pre-milling amount, a position measured from the panel's lower-left corner, arc angle, type and
 * length. Each setter stores the value and then calls OnPropertyChanged with the property's name.
 * No property computes or validates anything.
 */
using System;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel
{
    public class EdgeModel : BaseModel
    {
        #region Property

        /// <summary>
        /// Face and LindID are strings, so the codes in their summaries are compared as text.
        /// Nothing restricts them to those listed values.
        /// </summary>
        private string _face;
        /// <summary>
        /// 封边面 1、2、3、4、5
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

        /// <summary>
        /// The field is spelled _lindId, but the notified name is LindID, matching the property
        /// rather than the field.
        /// </summary>
        private string _lindId;
        /// <summary>
        /// 封边序号 1、2、3、4
        /// </summary>
        public string LindID
        {
            get { return _lindId; }
            set
            {
                _lindId = value;
                OnPropertyChanged("LindID");
            }
        }

        private double _thickness;
        /// <summary>
        /// 板件厚度 （单位：mm）    Double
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
        /// Pre_Milling, CentralAngle and Length are stored as strings even though they hold
        /// measurements. Arithmetic on them needs parsing first, and unparsable text is accepted
        /// here without complaint.
        /// </summary>
        private string _pre_Milling;
        /// <summary>
        /// 预铣量 （单位：mm）    Double
        /// </summary>
        public string Pre_Milling
        {
            get { return _pre_Milling; }
            set
            {
                _pre_Milling = value;
                OnPropertyChanged("Pre_Milling");
            }
        }

        /// <summary>
        /// X and Y are doubles that default to 0, which places an unset edge at the lower-left
        /// reference corner named in the summary.
        /// </summary>
        private double _x;
        /// <summary>
        /// X坐标 X方向距板件左下角为基准 （单位：mm）
        /// </summary>
        public double X
        {
            get { return _x; }
            set
            {
                _x = value;
                OnPropertyChanged("X");
            }
        }


        private double _y;
        /// <summary>
        /// Y坐标 Y方向距板件左下角为基准 （单位：mm）
        /// </summary>
        public double Y
        {
            get { return _y; }
            set
            {
                _y = value;
                OnPropertyChanged("Y");
            }
        }

        private string _centralAngle;
        /// <summary>
        /// 圆弧角 默认0 （单位：mm）
        /// </summary>
        public string CentralAngle
        {
            get { return _centralAngle; }
            set
            {
                _centralAngle = value;
                OnPropertyChanged("CentralAngle");
            }
        }

        private string _edgeType;
        /// <summary>
        /// 封边类型 String
        /// </summary>
        public string EdgeType
        {
            get { return _edgeType; }
            set
            {
                _edgeType = value;
                OnPropertyChanged("EdgeType");
            }
        }

        private string _length;
        /// <summary>
        /// 封边长度（单位：mm
        /// </summary>
        public string Length
        {
            get { return _length; }
            set
            {
                _length = value;
                OnPropertyChanged("Length");
            }
        }

        #endregion
    }
}
