/*
 * Maps a sliding-door assembly, read or written by XmlSerializer, onto plain classes with no logic
 * of their own. A SlidingEntity holds repeated SlidingDoor, Rail and Bumper elements. Each
 * SlidingDoorEntity holds DoorCode, Mullion, UpTransom, MiddleTrabecula and DownTransom elements,
 * and each DoorCodeEntity holds CabinetBoard elements. Every scalar is a string attribute, so
 * sizes, flags and positions pass through as raw text and are parsed by callers. The serializer
 * builds objects through the implicit public parameterless constructors and public setters, so
 * both have to stay.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System;
namespace TELNERIX.MCS.Entity.XML
{

    /// <summary>
    /// 滑动门
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "Sliding")]
    public class SlidingEntity
    {
        /// <summary>
        /// Attribute names match exactly and by case, so the XML must spell this uid; a Uid
        /// attribute would leave it null, because nothing here initialises it.
        /// </summary>
        [XmlAttribute]
        public string uid { get; set; }
        /// <summary>
        /// Kept as raw text with no check against the element's kind; the same name recurs on every
        /// class, so one attribute vocabulary serves every level of the tree.
        /// </summary>
        [XmlAttribute]
        public string type { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        [XmlAttribute]
        public string partNumber { get; set; }
        /// <summary>
        /// 小类标识
        /// </summary>
        [XmlAttribute]
        public string subType { get; set; }
        /// <summary>
        /// A plain string like the other flags here, so comparisons are on exact text and callers
        /// must agree on the spelling.
        /// </summary>
        [XmlAttribute]
        public string classType { get; set; }
        /// <summary>
        /// Held as text rather than bool, so any value, including an empty one, deserializes
        /// without error and its meaning is left to the reader.
        /// </summary>
        [XmlAttribute]
        public string isQuote { get; set; }
        [XmlAttribute]
        public string series { get; set; }
        /// <summary>
        /// Sizes are strings: width="600.5" arrives as "600.5", and a non-numeric value is accepted
        /// as-is instead of failing deserialization, so callers must parse it before doing
        /// arithmetic.
        /// </summary>
        [XmlAttribute]
        public string width { get; set; }
        [XmlAttribute]
        public string depth { get; set; }
        [XmlAttribute]
        public string height { get; set; }
        /// <summary>
        /// 材质名称
        /// </summary>
        [XmlAttribute]
        public string materialName { get; set; }
        /// <summary>
        /// 材质分类名称
        /// </summary>
        [XmlAttribute]
        public string materialCategoryName { get; set; }
        /// <summary>
        /// Passed through unchanged; nothing in these classes reads or interprets it.
        /// </summary>
        [XmlAttribute]
        public string specialValue { get; set; }
        /// <summary>
        /// 图片信息base64码
        /// </summary>
        [XmlAttribute]
        public string imgData { get; set; }
        /// <summary>
        /// XmlElement on a list means each SlidingDoor element sits directly under Sliding with no
        /// wrapping element, and each becomes one list entry in the order read.
        /// </summary>
        [XmlElement("SlidingDoor")]
        public List<SlidingDoorEntity> SlidingDoors { get; set; }
        /// <summary>
        /// The XML element is named Rail because of this attribute, not because of the RailEntity
        /// class name; renaming the class leaves the XML unchanged.
        /// </summary>
        [XmlElement("Rail")]
        public List<RailEntity> RailEntitys { get; set; }
        /// <summary>
        /// Items are BumperEntity objects, which have no series or specialValue property, so those
        /// attributes on a Bumper element are not kept.
        /// </summary>
        [XmlElement("Bumper")]
        public List<BumperEntity> BumperEntitys { get; set; }
    }

    /// <summary>
    /// 滑动门门扇
    /// </summary>
    [XmlType(TypeName = "DoorCode")]
    public class SlidingDoorEntity
    {
        /// <summary>
        /// Along with uid, present on every class in this file under the same lowercase attribute
        /// name.
        /// </summary>
        [XmlAttribute]
        public string type { get; set; }
        [XmlAttribute]
        public string uid { get; set; }
        /// <summary>
        /// Capitalised, unlike most attributes here, so the XML must use CabinetNo exactly; only
        /// door leaves carry it, not the Sliding root or the parts below a leaf.
        /// </summary>
        [XmlAttribute]
        public string CabinetNo { get; set; }
        /// <summary>
        /// Text, like the sizes; this class and the DoorCode, CabinetBoard, Mullion and transom
        /// classes carry it, while Sliding, Rail and Bumper do not.
        /// </summary>
        [XmlAttribute]
        public string posZ3d { get; set; }
        /// <summary>
        /// Capitalised Grain; only leaves, DoorCode and CabinetBoard carry it, so the mullion and
        /// transom classes have no grain value.
        /// </summary>
        [XmlAttribute]
        public string Grain { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// 材质编码
        /// </summary>
        [XmlAttribute]
        public string materialId { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        [XmlAttribute]
        public string partNumber { get; set; }
        /// <summary>
        /// 小类标识 0为普通，9为梯形柜体
        /// </summary>
        [XmlAttribute]
        public string subType { get; set; }
        [XmlAttribute]
        public string classType { get; set; }
        [XmlAttribute]
        public string isQuote { get; set; }
        [XmlAttribute]
        public string series { get; set; }
        /// <summary>
        /// Sizes of a leaf are strings, so comparing them as text misorders numbers: "800" sorts
        /// after "1200" because '8' follows '1'.
        /// </summary>
        [XmlAttribute]
        public string width { get; set; }
        [XmlAttribute]
        public string depth { get; set; }
        [XmlAttribute]
        public string height { get; set; }
        /// <summary>
        /// 材质名称
        /// </summary>
        [XmlAttribute]
        public string materialName { get; set; }
        /// <summary>
        /// 材质分类名称
        /// </summary>
        [XmlAttribute]
        public string materialCategoryName { get; set; }
        [XmlAttribute]
        public string specialValue { get; set; }

        /// <summary>
        /// Child elements named DoorCode become DoorCodeEntity objects; the element name comes from
        /// this attribute and is independent of this class's own XmlType name, which is also
        /// DoorCode.
        /// </summary>
        [XmlElement("DoorCode")]
        public List<DoorCodeEntity> DoorCodeEntitys { get; set; }
        /// <summary>
        /// Mullion elements sit flat under the leaf element, one MullionEntity each.
        /// </summary>
        [XmlElement("Mullion")]
        public List<MullionEntity> MullionEntitys { get; set; }
        /// <summary>
        /// UpTransom, MiddleTrabecula and DownTransom items share one attribute set, so once read
        /// only the list they land in tells them apart.
        /// </summary>
        [XmlElement("UpTransom")]
        public List<UpTransomEntity> UpTransomEntitys { get; set; }
        [XmlElement("MiddleTrabecula")]
        public List<MiddleTrabeculaEntity> MiddleTrabeculaEntitys { get; set; }
        [XmlElement("DownTransom")]
        public List<DownTransomEntity> DownTransomEntitys { get; set; }
    }

    /// <summary>
    /// Has no XmlType and no [Serializable], neither of which XmlSerializer needs; its element name
    /// comes from the Bumper entry on SlidingEntity.
    /// </summary>
    public class BumperEntity
    {
        [XmlAttribute]
        public string uid { get; set; }
        /// <summary>
        /// 材质编码
        /// </summary>
        [XmlAttribute]
        public string materialId { get; set; }
        [XmlAttribute]
        public string type { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        [XmlAttribute]
        public string partNumber { get; set; }
        /// <summary>
        /// 小类标识 0为普通，9为梯形柜体
        /// </summary>
        [XmlAttribute]
        public string subType { get; set; }
        [XmlAttribute]
        public string classType { get; set; }
        [XmlAttribute]
        public string isQuote { get; set; }

        /// <summary>
        /// Size attributes are text here as elsewhere; width="" deserializes to an empty string,
        /// not to zero.
        /// </summary>
        [XmlAttribute]
        public string width { get; set; }
        [XmlAttribute]
        public string depth { get; set; }
        [XmlAttribute]
        public string height { get; set; }
        /// <summary>
        /// 材质名称
        /// </summary>
        [XmlAttribute]
        public string materialName { get; set; }
        /// <summary>
        /// 材质分类名称
        /// </summary>
        [XmlAttribute]
        public string materialCategoryName { get; set; }


    }
    /// <summary>
    /// Carries the Sliding root's attributes except imgData, and has no child lists; one instance
    /// per Rail element.
    /// </summary>
    public class RailEntity
    {
        [XmlAttribute]
        public string uid { get; set; }
        [XmlAttribute]
        public string type { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        [XmlAttribute]
        public string partNumber { get; set; }
        /// <summary>
        /// 小类标识 0为普通，9为梯形柜体
        /// </summary>
        [XmlAttribute]
        public string subType { get; set; }
        [XmlAttribute]
        public string classType { get; set; }
        [XmlAttribute]
        public string isQuote { get; set; }
        [XmlAttribute]
        public string series { get; set; }
        /// <summary>
        /// Rail sizes are strings too and need parsing before any length or fit calculation.
        /// </summary>
        [XmlAttribute]
        public string width { get; set; }
        [XmlAttribute]
        public string depth { get; set; }
        [XmlAttribute]
        public string height { get; set; }
        /// <summary>
        /// 材质名称
        /// </summary>
        [XmlAttribute]
        public string materialName { get; set; }
        /// <summary>
        /// 材质分类名称
        /// </summary>
        [XmlAttribute]
        public string materialCategoryName { get; set; }
        /// <summary>
        /// Last field of a rail; rails, unlike leaves, carry no posZ3d or Grain.
        /// </summary>
        [XmlAttribute]
        public string specialValue { get; set; }
    }
    /// <summary>
    /// 柜体信息
    /// </summary>
    public class DoorCodeEntity
    {
        /// <summary>
        /// One instance per DoorCode element under a leaf; it adds posZ3d, Grain and a CabinetBoard
        /// list to the attributes shared across this file.
        /// </summary>
        [XmlAttribute]
        public string uid { get; set; }
        [XmlAttribute]
        public string type { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// 材质编码
        /// </summary>
        [XmlAttribute]
        public string materialId { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        [XmlAttribute]
        public string partNumber { get; set; }
        /// <summary>
        /// 小类标识 0为普通，9为梯形柜体
        /// </summary>
        [XmlAttribute]
        public string subType { get; set; }
        [XmlAttribute]
        public string classType { get; set; }
        [XmlAttribute]
        public string isQuote { get; set; }
        [XmlAttribute]
        public string series { get; set; }
        [XmlAttribute]
        public string width { get; set; }
        [XmlAttribute]
        public string depth { get; set; }
        [XmlAttribute]
        public string height { get; set; }
        /// <summary>
        /// 材质名称
        /// </summary>
        [XmlAttribute]
        public string materialName { get; set; }
        /// <summary>
        /// 材质分类名称
        /// </summary>
        [XmlAttribute]
        public string materialCategoryName { get; set; }
        [XmlAttribute]
        public string specialValue { get; set; }
        /// <summary>
        /// Held as text; ordering by it needs numeric parsing, as with the sizes.
        /// </summary>
        [XmlAttribute]
        public string posZ3d { get; set; }
        [XmlAttribute]
        public string Grain { get; set; }
        /// <summary>
        /// CabinetBoard elements are nested directly inside DoorCode, one CabinetBoardEntity each;
        /// this is the deepest level of the tree.
        /// </summary>
        [XmlElement("CabinetBoard")]
        public List<CabinetBoardEntity> CabinetBoards { get; set; }
    }
    /// <summary>
    /// Has the same fields as DoorCodeEntity but no child list, so nothing nests below a
    /// CabinetBoard.
    /// </summary>
    public class CabinetBoardEntity
    {
        [XmlAttribute]
        public string uid { get; set; }
        [XmlAttribute]
        public string type { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// 材质编码
        /// </summary>
        [XmlAttribute]
        public string materialId { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        [XmlAttribute]
        public string partNumber { get; set; }
        /// <summary>
        /// 小类标识 0为普通，9为梯形柜体
        /// </summary>
        [XmlAttribute]
        public string subType { get; set; }
        [XmlAttribute]
        public string classType { get; set; }
        [XmlAttribute]
        public string isQuote { get; set; }
        [XmlAttribute]
        public string series { get; set; }
        [XmlAttribute]
        public string width { get; set; }
        [XmlAttribute]
        public string depth { get; set; }
        [XmlAttribute]
        public string height { get; set; }
        /// <summary>
        /// 材质名称
        /// </summary>
        [XmlAttribute]
        public string materialName { get; set; }
        /// <summary>
        /// 材质分类名称
        /// </summary>
        [XmlAttribute]
        public string materialCategoryName { get; set; }
        [XmlAttribute]
        public string specialValue { get; set; }
        [XmlAttribute]
        public string posZ3d { get; set; }
        [XmlAttribute]
        public string Grain { get; set; }
    }

    /// <summary>
    /// Mullion, UpTransom, MiddleTrabecula and DownTransom are field-for-field the same: the shared
    /// attributes plus posZ3d, with no Grain. An attribute renamed in one class is renamed only
    /// there, so the four can drift apart.
    /// </summary>
    public class MullionEntity
    {
        [XmlAttribute]
        public string uid { get; set; }
        [XmlAttribute]
        public string type { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// 材质编码
        /// </summary>
        [XmlAttribute]
        public string materialId { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        [XmlAttribute]
        public string partNumber { get; set; }
        /// <summary>
        /// 小类标识 0为普通，9为梯形柜体
        /// </summary>
        [XmlAttribute]
        public string subType { get; set; }
        [XmlAttribute]
        public string classType { get; set; }
        [XmlAttribute]
        public string isQuote { get; set; }
        [XmlAttribute]
        public string series { get; set; }
        [XmlAttribute]
        public string width { get; set; }
        [XmlAttribute]
        public string depth { get; set; }
        [XmlAttribute]
        public string height { get; set; }
        /// <summary>
        /// 材质名称
        /// </summary>
        [XmlAttribute]
        public string materialName { get; set; }
        /// <summary>
        /// 材质分类名称
        /// </summary>
        [XmlAttribute]
        public string materialCategoryName { get; set; }
        [XmlAttribute]
        public string specialValue { get; set; }
        /// <summary>
        /// The one position value of a mullion, kept as text.
        /// </summary>
        [XmlAttribute]
        public string posZ3d { get; set; }


    }
    /// <summary>
    /// Filled from UpTransom elements under a leaf, with the same fields as MullionEntity.
    /// </summary>
    public class UpTransomEntity
    {
        [XmlAttribute]
        public string uid { get; set; }
        [XmlAttribute]
        public string type { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// 材质编码
        /// </summary>
        [XmlAttribute]
        public string materialId { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        [XmlAttribute]
        public string partNumber { get; set; }
        /// <summary>
        /// 小类标识 0为普通，9为梯形柜体
        /// </summary>
        [XmlAttribute]
        public string subType { get; set; }
        [XmlAttribute]
        public string classType { get; set; }
        [XmlAttribute]
        public string isQuote { get; set; }
        [XmlAttribute]
        public string series { get; set; }
        [XmlAttribute]
        public string width { get; set; }
        [XmlAttribute]
        public string depth { get; set; }
        [XmlAttribute]
        public string height { get; set; }
        /// <summary>
        /// 材质名称
        /// </summary>
        [XmlAttribute]
        public string materialName { get; set; }
        /// <summary>
        /// 材质分类名称
        /// </summary>
        [XmlAttribute]
        public string materialCategoryName { get; set; }
        [XmlAttribute]
        public string specialValue { get; set; }
        [XmlAttribute]
        public string posZ3d { get; set; }

    }
    /// <summary>
    /// Filled from MiddleTrabecula elements under a leaf, with the same fields as MullionEntity.
    /// </summary>
    public class MiddleTrabeculaEntity
    {
        [XmlAttribute]
        public string uid { get; set; }
        [XmlAttribute]
        public string type { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// 材质编码
        /// </summary>
        [XmlAttribute]
        public string materialId { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        [XmlAttribute]
        public string partNumber { get; set; }
        /// <summary>
        /// 小类标识 0为普通，9为梯形柜体
        /// </summary>
        [XmlAttribute]
        public string subType { get; set; }
        [XmlAttribute]
        public string classType { get; set; }
        [XmlAttribute]
        public string isQuote { get; set; }
        [XmlAttribute]
        public string series { get; set; }
        [XmlAttribute]
        public string width { get; set; }
        [XmlAttribute]
        public string depth { get; set; }
        [XmlAttribute]
        public string height { get; set; }
        /// <summary>
        /// 材质名称
        /// </summary>
        [XmlAttribute]
        public string materialName { get; set; }
        /// <summary>
        /// 材质分类名称
        /// </summary>
        [XmlAttribute]
        public string materialCategoryName { get; set; }
        [XmlAttribute]
        public string specialValue { get; set; }
        [XmlAttribute]
        public string posZ3d { get; set; }

    }
    /// <summary>
    /// Filled from DownTransom elements under a leaf, with the same fields as MullionEntity.
    /// </summary>
    public class DownTransomEntity
    {
        [XmlAttribute]
        public string uid { get; set; }
        [XmlAttribute]
        public string type { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// 材质编码
        /// </summary>
        [XmlAttribute]
        public string materialId { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        [XmlAttribute]
        public string partNumber { get; set; }
        /// <summary>
        /// 小类标识 0为普通，9为梯形柜体
        /// </summary>
        [XmlAttribute]
        public string subType { get; set; }
        [XmlAttribute]
        public string classType { get; set; }
        [XmlAttribute]
        public string isQuote { get; set; }
        [XmlAttribute]
        public string series { get; set; }
        [XmlAttribute]
        public string width { get; set; }
        [XmlAttribute]
        public string depth { get; set; }
        [XmlAttribute]
        public string height { get; set; }
        /// <summary>
        /// 材质名称
        /// </summary>
        [XmlAttribute]
        public string materialName { get; set; }
        /// <summary>
        /// 材质分类名称
        /// </summary>
        [XmlAttribute]
        public string materialCategoryName { get; set; }
        [XmlAttribute]
        public string specialValue { get; set; }
        /// <summary>
        /// Like every posZ3d in this file, null when the attribute is missing.
        /// </summary>
        [XmlAttribute]
        public string posZ3d { get; set; }

    }
}
