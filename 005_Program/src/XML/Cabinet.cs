/*
 * Maps one Cabinet XML element: its order, customer and dimension attributes, wrapped lists of
 * panels, metals and hardware, and unwrapped Sliding and Part elements. DeliveryDate uses two
 * backing fields. Text that fails to parse survives a read and write unchanged, while text that
 * parses is written back in a fixed date pattern. The review flags at the end are memory only and
 * never reach the XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TELNERIX.MCS.Entity.XML
{
    [Serializable]
    [XmlType(TypeName = "Cabinet")]
    public class Cabinet
    {
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public string Id { get; set; }
        /// <summary>
        /// XML attribute names are case sensitive, so uid and Uid are two separate attributes, and
        /// each is read and written on its own.
        /// </summary>
        [XmlAttribute]
        public string uid { get; set; }
        [XmlAttribute]
        public string Uid { get; set; }
        [XmlAttribute]
        public string AlongSys { get; set; }//烟机排骨架方向
        [XmlAttribute]
        public string OrderNo { get; set; }
        [XmlAttribute]
        public string OrderDate { get; set; }
        [XmlAttribute]
        public double ThickEdgeValue { get; set; }
        [XmlAttribute]
        public double ThinEdgeValue { get; set; }
        [XmlAttribute]
        public string BatchNo { get; set; }
        [XmlAttribute]
        public string CustomId { get; set; }
        [XmlAttribute]
        public string CabinetNo { get; set; }
        [XmlAttribute]
        public string Designer { get; set; }
        [XmlAttribute]
        public string Customer { get; set; }
        [XmlAttribute]
        public string Address { get; set; }
        /// <summary>
        /// Contactway and Contactrealname differ only by case from contactWay and contactRealName
        /// further down, so each pair maps to separate attributes.
        /// </summary>
        [XmlAttribute]
        public string Contactway { get; set; }
        [XmlAttribute]
        public string Contactrealname { get; set; }
        [XmlAttribute]
        public string ShopName { get; set; }
        [XmlAttribute]
        public string OrderName { get; set; }

        /// <summary>
        /// The XML must hold a Panels wrapper with Panel children. If the wrapper is absent, the
        /// list stays null.
        /// </summary>
        [XmlArray("Panels")]
        [XmlArrayItem("Panel")]
        public List<PanelEntity> Panels { get; set; }

        [XmlArray("Metals")]
        [XmlArrayItem("Metal")]
        public List<MetalEntity> Metals { get; set; }

        /// <summary>
        /// Holds the parsed date. It stays DateTime.MinValue until some value parses.
        /// </summary>
        private DateTime _deliveryDate;
        /// <summary>
        /// Holds the raw text when parsing failed. A null here means _deliveryDate is the value to
        /// report.
        /// </summary>
        private string _badDeliveryDate;
        [XmlAttribute]
        public string RoomName { get; set; }
        [XmlAttribute]
        public string DeliveryDate
        {
            // Raw text wins when it is present; otherwise the parsed date is formatted, and the
            // slashes follow the current culture's date separator. The getter never returns null,
            // so the attribute is written even when nothing was set.
            get { return _badDeliveryDate ?? _deliveryDate.ToString("yyyy/MM/dd"); }
            set
            {
                // Convert.ToDateTime uses the current culture, and a null value converts to
                // DateTime.MinValue without throwing. Text such as "soon" throws, is caught and is
                // stored as it is, so the getter then returns "soon".
                try
                {
                    _deliveryDate = Convert.ToDateTime(value);
                    _badDeliveryDate = null;
                }
                catch
                {
                    _badDeliveryDate = value;
                }
            }
        }
        [XmlAttribute]
        public string Tel { get; set; }
        [XmlAttribute]
        public string Comment { get; set; }
        [XmlAttribute]
        public string CustomAddress { get; set; }
        [XmlAttribute]
        public double Length { get; set; }
        [XmlAttribute]
        public double Width { get; set; }
        [XmlAttribute]
        public double Height { get; set; }
        [XmlAttribute]
        public string SignUserNickName { get; set; }
        [XmlAttribute]
        public string BasicMaterial { get; set; }
        [XmlAttribute]
        public string Material { get; set; }
        [XmlAttribute]
        public string DiyOrderNo { get; set; }//diy订单号
        [XmlAttribute]
        public int OrderCount { get; set; }//diy订单量
        [XmlAttribute]
        public string DealerName { get; set; }
        [XmlAttribute]
        public int OrderSortingNo { get; set; }
        [XmlAttribute]
        public string Series { get; set; }
        [XmlAttribute]
        public string CabinetType { get; set; }
        [XmlAttribute]
        public string SubType { get; set; }
        [XmlAttribute]
        public string Model { get; set; }
        [XmlAttribute]
        public string CraftMark { get; set; }
        [XmlAttribute]
        public string PartNumber { get; set; }
        [XmlAttribute]
        public string GroupName { get; set; }
        [XmlAttribute]
        public string ItemNo { get; set; }
        [XmlAttribute]
        public string HouseType { get; set; }
        [XmlAttribute]
        public string SchemeId { get; set; }
        [XmlAttribute]
        public string DisOrderNickName { get; set; }

        /// <summary>
        /// There is no wrapper, so each Sliding element sits directly under Cabinet and is
        /// collected into this list. Part below works the same way.
        /// </summary>
        [XmlElement("Sliding")]
        public List<SlidingEntity> SlidingEntitys { get; set; }
        [XmlElement("Part")]
        public List<PartEntity> PartEntitys { get; set; }
        [XmlArray("Hardwares")]
        [XmlArrayItem("Hardware")]
        public List<HardwareEntity> Hardwares { get; set; }

        [XmlAttribute]
        public string TaskNO { get; set; }//任务单编号

        [XmlAttribute]
        public string contactAddress { get; set; }
        [XmlAttribute]
        public string contactRealName { get; set; }
        [XmlAttribute]
        public string contactWay { get; set; }

        //升窗审核相关临时变量
        [XmlIgnore]
        public bool IsReviewChanged { get; set; } = false;

        [XmlIgnore]
        public bool IsReviewPass { get; set; } = false;

    }



}
