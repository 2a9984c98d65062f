/*
 * Holds one hole machining operation for display, with a type code, face code, position, diameter,
 * depth and tool. Type and Face keep the raw code in their fields, but their getters return a
 * readable label chosen from that code. Bound views therefore show the label, and the stored code
 * cannot be read back through the class. The other properties store and return values unchanged,
 * and each setter calls OnPropertyChanged after writing its field.
 */
using System;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel
{
    public class HoleMachiningModel : BaseModel
    {
        #region Property
        private string _id;
        /// <summary>
        /// 主键
        /// </summary>
        public string Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        private string _type;
        /// <summary>
        /// 加工类型 1 水平孔	 2 垂直孔	 3 槽
        /// </summary>
        public string Type
        {
            // Maps "1", "2" and "3" to the labels listed in the summary. Null, empty or any other
            // code falls through every branch and yields an empty string. If Type is read and the
            // result assigned back, the label is stored as the code, and it then reads as empty.
            get {
                string typeName = string.Empty;
                if (_type == "1") typeName = "水平孔";
                else if (_type == "2") typeName = "垂直孔";
                else if (_type == "3") typeName = "槽";

                return typeName; }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        private string _face;
        /// <summary>
        /// 孔方向 参照：G功能指令中的相关内容	    1 上侧面	     2 下侧面	     3 右侧面	     4 左侧面	 5 正面	       6 反侧面
        /// </summary>
        public string Face
        {
            // Codes "1" to "6" each map to one label. Any other value, null included, gives an
            // empty string. Matching is ordinal string equality, so values such as " 5" or "05"
            // produce no label.
            get {
                string faceName = string.Empty; 
                if(_face == "1") faceName = "上侧面";
                else if (_face == "2") faceName = "下侧面";
                else if (_face == "3") faceName = "右侧面";
                else if (_face == "4") faceName = "左侧面";
                else if (_face == "5") faceName = "正面";
                else if (_face == "6") faceName = "反面";

                return faceName; }
            set
            {
                _face = value;
                OnPropertyChanged("Face");
            }
        }

        private double _x;
        /// <summary>
        /// X坐标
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
        /// Y坐标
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

        /// <summary>
        /// Diameter and Depth are doubles that default to 0, with no unit or sign check.
        /// </summary>
        private double _diameter;
        /// <summary>
        /// 直径
        /// </summary>
        public double Diameter
        {
            get { return _diameter; }
            set
            {
                _diameter = value;
                OnPropertyChanged("Diameter");
            }
        }

        private double _depth;
        /// <summary>
        /// 深度
        /// </summary>
        public double Depth
        {
            get { return _depth; }
            set
            {
                _depth = value;
                OnPropertyChanged("Depth");
            }
        }

        private string _toolName;
        /// <summary>
        /// 钻孔类型 最好采用小数别名
        /// </summary>
        public string ToolName
        {
            get { return _toolName; }
            set
            {
                _toolName = value;
                OnPropertyChanged("ToolName");
            }
        }
        #endregion
    }
}
