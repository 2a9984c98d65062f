/*
 * Describes one slot cut on a panel: type and face codes, start point, depth, slot kind, tool, end
 * point and width. As in HoleMachiningModel, Type and Face keep the code in their fields and
 * return a label from their getters. Here, though, fewer codes produce any text. The other values
 * pass through unchanged, and each setter writes its field before calling OnPropertyChanged.
 */
using System;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel
{
    public class SlotMachiningModel : BaseModel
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
            // Only "3" gives a label; "1", "2", null and anything else read as an empty string.
            // HoleMachiningModel.Type, by contrast, also maps "1" and "2".
            get
            {
                string typeName = string.Empty;
                if (_type == "3") typeName = "槽";

                return typeName;
            }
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
            // Only "5" and "6" produce a label. Side codes "1" to "4" read as an empty string, so
            // a slot stored with a side face shows nothing. If the label is read and assigned
            // back, it is stored as the code, and it then also reads as empty.
            get
            {
                string faceName = string.Empty;
                if (_face == "5") faceName = "正面";
                else if (_face == "6") faceName = "反面";
                return faceName;
            }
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

        /// <summary>
        /// An int that defaults to 0, which matches the first code listed in the summary.
        /// LineMachiningModel keeps its GrooveType as a string instead.
        /// </summary>
        private int _grooveType;
        /// <summary>
        /// 槽类型 0直槽 1长槽
        /// </summary>
        public int GrooveType
        {
            get { return _grooveType; }
            set
            {
                _grooveType = value;
                OnPropertyChanged("GrooveType");
            }
        }

        /// <summary>
        /// Free text with no format check. Width is not read from it.
        /// </summary>
        private string _toolName;
        /// <summary>
        /// 槽类型最好采用小数别名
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

        /// <summary>
        /// EndX and EndY are stored as given. Nothing here computes them from X, Y or a slot
        /// length, so callers must set the end point themselves.
        /// </summary>
        private double _endX;
        /// <summary>
        /// 槽终点X坐标+槽长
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
        /// 槽终点Y坐标(模数暂时不管，机器自动往模数方向加)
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

        /// <summary>
        /// A plain double that defaults to 0 and is never derived from ToolName or Depth.
        /// </summary>
        private double _width;
        /// <summary>
        /// 槽宽=刀具值(模数暂时不管，机器自动往模数方向加)
        /// </summary>
        public double Width
        {
            get { return _width; }
            set
            {
                _width = value;
                OnPropertyChanged("Width");
            }
        }
        #endregion
    }
}
