-- MCS 数据库建表脚本：SQLiteHelper 新建数据库时执行
-- 表与字段：SQLCommandText 的 INSERT 与 DelAllData，ImportDataDetailControl、PanelDetailControl、SQLCommandText 的查询所用

CREATE TABLE IF NOT EXISTS OrderInfo (
    AutoID TEXT PRIMARY KEY NOT NULL,
    OrderName TEXT, OrderNo TEXT, DiyOrderNo TEXT, Customer TEXT, Tel TEXT, OrderDate TEXT,
    DisOrderNickName TEXT, CraftMark TEXT, CustomAddress TEXT, ContactAddress TEXT, ContactWay TEXT,
    Address TEXT, ContactRealName TEXT, DeliveryDate TEXT, Comment TEXT, BatchNo TEXT,
    AddDate DATETIME DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE IF NOT EXISTS Cabinet (
    AutoID TEXT PRIMARY KEY NOT NULL,
    uid TEXT, Id TEXT, BasicMaterial TEXT, BatchNo TEXT, CabinetNo TEXT, CabinetType TEXT, CraftMark TEXT,
    CustomAddress TEXT, Customer TEXT, DeliveryDate TEXT, DisOrderNickName TEXT, DiyOrderNo TEXT,
    Height REAL, ItemNo TEXT, Length REAL, Material TEXT, Name TEXT, OrderDate TEXT, OrderName TEXT,
    OrderNo TEXT, PartNumber TEXT, RoomName TEXT, ShopName TEXT, SignUserNickName TEXT, Tel TEXT,
    Width REAL, contactAddress TEXT, contactRealName TEXT, contactWay TEXT,
    AddDate DATETIME DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE IF NOT EXISTS Panel (
    AutoID TEXT PRIMARY KEY NOT NULL,
    uid TEXT, Id TEXT, ActualLength REAL, ActualWidth REAL, BasicMaterial TEXT, CabinetPanelNo TEXT,
    Category TEXT, CraftMark TEXT, DoorDirection TEXT, EdgeThickThickness TEXT, EdgeThinThickness TEXT,
    Grain TEXT, IsAccurate TEXT, IsProduce TEXT, Length REAL, Material TEXT, Name TEXT, PartNumber TEXT,
    Thickness REAL, Width REAL, edgeMaterial TEXT, isOutsourcing BIT, priceP TEXT, CabinetID TEXT,
    OrderNo TEXT, ParentID TEXT, IsSubPanel INTEGER, thickLength REAL, thinLength REAL, BatchNo TEXT,
    AddDate DATETIME DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE IF NOT EXISTS Edge (
    AutoID TEXT PRIMARY KEY NOT NULL,
    LindID TEXT, CentralAngle TEXT, EdgeType TEXT, Face TEXT, Length REAL, Pre_Milling TEXT,
    Thickness REAL, X REAL, Y REAL, PanelID TEXT, OrderNo TEXT, BatchNo TEXT
);

CREATE TABLE IF NOT EXISTS Handle (
    AutoID TEXT PRIMARY KEY NOT NULL,
    type TEXT, name TEXT, id TEXT, uid TEXT, handleDirection TEXT, partNumber TEXT,
    PanelID TEXT, CabinetID TEXT, BatchNo TEXT, OrderNo TEXT
);

CREATE TABLE IF NOT EXISTS Machining (
    AutoID TEXT PRIMARY KEY NOT NULL,
    ID TEXT, Depth REAL, Diameter REAL, Face TEXT, HoleType INTEGER, IsGenCode INTEGER, Type INTEGER,
    X REAL, Y REAL, Z REAL, PanelID TEXT, ToolName TEXT, Width REAL, OrderNo TEXT, BatchNo TEXT
);

CREATE TABLE IF NOT EXISTS Line (
    AutoID TEXT PRIMARY KEY NOT NULL,
    LineID TEXT, Angle REAL, EndX REAL, EndY TEXT, Thickness REAL, MachiningID TEXT, PanelID TEXT,
    OrderNo TEXT, BatchNo TEXT
);

CREATE TABLE IF NOT EXISTS Metal (
    AutoID TEXT PRIMARY KEY NOT NULL,
    Id TEXT, Name TEXT, CraftMark TEXT, Num INTEGER, PartNumber TEXT, Style TEXT, Unit TEXT,
    height REAL, length REAL, subType TEXT, type TEXT, width REAL, CabinetID TEXT, OrderNo TEXT,
    ParentID TEXT, Category TEXT, BatchNo TEXT,
    AddDate DATETIME DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE IF NOT EXISTS Part (
    AutoID TEXT PRIMARY KEY NOT NULL,
    ID TEXT, type TEXT, name TEXT, materialId TEXT, BasicMaterial TEXT, subType TEXT, Material TEXT,
    PartNumber TEXT, SubLevel INTEGER, W REAL, D REAL, H REAL, PX REAL, PY REAL, PZ REAL,
    RX REAL, RY REAL, RZ REAL, BLM REAL, BRM REAL, BUM REAL, BDM REAL, BFM REAL, BBM REAL,
    CabinetID TEXT, OrderNo TEXT, BatchNo TEXT, UID TEXT, ParentID TEXT
);

CREATE TABLE IF NOT EXISTS Sliding (
    AutoID TEXT PRIMARY KEY NOT NULL,
    CabinetID TEXT, OrderNo TEXT, BatchNo TEXT, uid TEXT, type TEXT, LevelID INTEGER, ParentID TEXT,
    name TEXT, partNumber TEXT, subType TEXT, classType TEXT, isQuote TEXT, series TEXT,
    width REAL, depth REAL, height REAL, materialName TEXT, specialValue TEXT, imgData TEXT,
    materialCategoryName TEXT, materialId TEXT, Grain TEXT,
    AddDate DATETIME DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE IF NOT EXISTS Tables (
    AutoID TEXT PRIMARY KEY NOT NULL,
    type TEXT, name TEXT, classType TEXT, isQuote BIT, width REAL, depth REAL, partNumber TEXT, D1 TEXT,
    realWidth REAL, realDepth REAL, height REAL, basinType TEXT, materialId TEXT, materialName TEXT,
    materialCategoryName TEXT, OrderNo TEXT, BatchNo TEXT,
    AddDate DATETIME DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE IF NOT EXISTS baseLine (
    AutoID TEXT PRIMARY KEY NOT NULL,
    type TEXT, name TEXT, CabinetNo TEXT, CabinetPanelNo TEXT, PositionNumber TEXT, materialId TEXT,
    classType TEXT, isQuote TEXT, width TEXT, depth TEXT, height TEXT, partNumber TEXT, materialName TEXT,
    materialCategoryName TEXT, standardLength TEXT, specialValue TEXT, FXFA TEXT, CabinetUid TEXT,
    OrderNo TEXT, BatchNo TEXT,
    AddDate DATETIME DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE IF NOT EXISTS BoardInfo (
    AutoID TEXT PRIMARY KEY NOT NULL,
    BoardID TEXT, TaskIndex INTEGER, [Index] INTEGER, UseRate TEXT, BoardName TEXT, Material TEXT,
    Length REAL, Width REAL, Thickness REAL, Color TEXT, PartDistane TEXT, PanelCount INTEGER,
    IsCurrent INTEGER, BoardIndex TEXT
);

CREATE TABLE IF NOT EXISTS PanelOffset (
    AutoID TEXT PRIMARY KEY NOT NULL,
    PanelID TEXT, PanelName TEXT, CutIndex INTEGER, BoardID TEXT, OrderNo TEXT, BatchNo TEXT
);
