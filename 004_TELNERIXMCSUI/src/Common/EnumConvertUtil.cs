/*
 * Turns any enum type into a bindable list with one item per value. Each item holds the numeric
 * value, the member name and a display text. The display text comes from the member's Description
 * attribute, or from the name when the member has none.
 */
using TELNERIX.MCS.Common.Utils.Extension;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.UI.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace TELNERIX.MCS.UI.Common
{
    public static class EnumConvertUtil
    {
        /// <summary>
        /// 将Enum转为List集合
        /// </summary>
        /// <param name="enumType"></param>
        /// <returns></returns>
        public static ObservableCollection<EnumSelectItem> ConvertEnumToList(Type enumType)
        {
            ObservableCollection<EnumSelectItem> enumList = new ObservableCollection<EnumSelectItem>();

            // Enum.GetValues throws ArgumentException when enumType is not an enum type.
            Array enumValues = Enum.GetValues(enumType);

            foreach (var enumValue in enumValues)
            {
                EnumConvertUtil.EnumSelectItem enumSelectItem = new EnumConvertUtil.EnumSelectItem();
                // Convert.ToInt32 throws OverflowException for a value outside the int range, such
                // as a uint member above int.MaxValue.
                enumSelectItem.Id = Convert.ToInt32(enumValue); 
                enumSelectItem.Name = enumValue.ToString();
                object[] objDescs = enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), true);

                if (objDescs != null && objDescs.Length != 0)
                {
                    // When there are several Description attributes, only the first is used.
                    DescriptionAttribute desc = objDescs[0] as DescriptionAttribute;
                    enumSelectItem.Desc = desc.Description;
                }
                else {
                    enumSelectItem.Desc = enumSelectItem.Name;
                }
                enumList.Add(enumSelectItem);
            }
            return enumList;
        }


        public class EnumSelectItem : BaseModel
        {
            protected int _Id;

            protected string _name;

            protected string _desc;

            public int Id { get => _Id; set => _Id = value; }
            public string Name { get => _name; set => _name = value; }

            public string Desc { get => _desc; set => _desc = value; }
        }



    }
}
