/*
 * Declares the shared enumerations for annotating building drawings. They cover floor levels,
 * annotation element kinds, view styles, code and anchor positions, CAD versions, data kinds,
 * database handling and hole-tag styles. The types carry no behaviour; each member is an integer
 * constant. Many members have a DescriptionAttribute with a Chinese display label that reflection
 * can read, while members without the attribute have no label to find. Where no value is given,
 * numbering follows declaration order from 0, so inserting or reordering members changes the
 * number of every later member, and any value stored as an integer would then map to a different
 * member.
 */
using System;

namespace CyreTro
{
    /// <summary>
    /// 楼面类型
    /// </summary>
    public enum emFloorType
    {
        /// <summary>
        /// UnderGround is 0, so an unset emFloorType field or default(emFloorType) reads as
        /// UnderGround, not Unknown, which comes last at 4.
        /// </summary>
        UnderGround,
        FirstFloor,
        SecondFloorAbove,
        TopFloor,
        Unknown,
    }

    /// <summary>
    /// 标注图例类型
    /// </summary>
    public enum emEntityType
    {
        /// <summary>
        /// None is 0 and is the value of any unset emEntityType field; every member, None included,
        /// carries a Description label.
        /// </summary>
        [System.ComponentModel.Description("无")]
        None,
        /// <summary>
        /// 主参数
        /// </summary>
        [System.ComponentModel.Description("标题")]
        Title,
        /// <summary>
        /// 图框参数
        /// </summary>
        [System.ComponentModel.Description("图框")]
        FrameBoard,
        /// <summary>
        /// 层高线
        /// </summary>
        [System.ComponentModel.Description("楼层线")]
        FloorLine,

        [System.ComponentModel.Description("项目名称")]
        ProjName,
        [System.ComponentModel.Description("客户名称")]
        CustomerName,

        [System.ComponentModel.Description("作者")]
        Author,
        [System.ComponentModel.Description("审核人")]
        Checker,        
        [System.ComponentModel.Description("设备")]
        Device,
        [System.ComponentModel.Description("编码")]
        Code,
        [System.ComponentModel.Description("产品型号")]
        ProdModel,
        [System.ComponentModel.Description("备注")]
        Remark,
        /// <summary>
        /// 轴线
        /// </summary>
        [System.ComponentModel.Description("轴线")]
        Axis,
        /// <summary>
        /// 其他轴线
        /// </summary>
        [System.ComponentModel.Description("其他轴线")]
        AxisOther,
        /// <summary>
        /// 轴线标注
        /// </summary>
        [System.ComponentModel.Description("轴线标注")]
        AxisTag,
        /// <summary>
        /// 剖分线
        /// </summary>
        [System.ComponentModel.Description("剖分线")]
        Dividing,
        /// <summary>
        /// 标注元素 设备标注
        /// </summary>
        [System.ComponentModel.Description("设备标注")]
        EntityTag,
        /// <summary>
        /// 建筑标识
        /// </summary>
        [System.ComponentModel.Description("建筑标记")]
        Build,
    }
    /// <summary>
    /// 设备定位方式
    /// </summary>
    public enum emCalcFloorPosition
    {
        /// <summary>
        /// 顶部
        /// </summary>
        [System.ComponentModel.Description("顶点")]
        TopPoint,
        /// <summary>
        /// 底部
        /// </summary>
        [System.ComponentModel.Description("底点")]
        BottomPoint,
        /// <summary>
        /// 中点
        /// </summary>
        [System.ComponentModel.Description("中点")]
        CenterPoint,
        /// <summary>
        /// 基点
        /// </summary>
        [System.ComponentModel.Description("基点")]
        Position,        
    }
    /// <summary>
    /// 编码定位位置
    /// </summary>
    public enum emCodePos
    {
        /// <summary>
        /// 上方
        /// </summary>
        [System.ComponentModel.Description("设备上方")]
        Up = 0,
        /// <summary>
        /// 下方
        /// </summary>
        [System.ComponentModel.Description("设备下方")]
        Down = 1,
        /// <summary>
        /// 左方
        /// </summary>
        [System.ComponentModel.Description("设备左面")]
        Left = 2,
        /// <summary>
        /// 右方
        /// </summary>
        [System.ComponentModel.Description("设备右面")]
        Right = 3,

    }
    /// <summary>
    /// 标注轴线类型
    /// </summary>
    public enum emAnchor
    {
        /// <summary>
        /// 左上
        /// </summary>
        TopLeft,
        /// <summary>
        /// 右上
        /// </summary>
        TopRight,
        /// <summary>
        /// 左下
        /// </summary>
        BottomLeft,
        /// <summary>
        /// 右下
        /// </summary>
        BottomRight,
    }
    /// <summary>
    /// Every member has a Description label, and None at 0 is the value an unset field holds.
    /// </summary>
    public enum emEntityStyle
    {
        [System.ComponentModel.Description("无")]
        None,
        [System.ComponentModel.Description("预览图")]
        PreviewImage,
        [System.ComponentModel.Description("简单图例")]
        SimpleLegend,
        [System.ComponentModel.Description("俯视图")]
        VirticalView,
        /// <summary>
        /// The four Elevation_ members run Front, Left, Right, Back with values 4 through 7,
        /// between VirticalView at 3 and HoleDrawing at 8; Other is last at 9.
        /// </summary>
        [System.ComponentModel.Description("正视图")]
        Elevation_FrontView,
        [System.ComponentModel.Description("左视图")]
        Elevation_LeftView,
        [System.ComponentModel.Description("右视图")]
        Elevation_RightView,
        [System.ComponentModel.Description("背视图")]
        Elevation_BackView,
        [System.ComponentModel.Description("洞孔图")]
        HoleDrawing,
        [System.ComponentModel.Description("其他")]
        Other,
    }
    /// <summary>
    /// 天正版本
    /// </summary>
    public enum emCADVer
    {
        /// <summary>
        /// UNKNOW is 0 and the named versions rise in release order from CAD2008 at 1 to CAD2022 at
        /// 12, so of two named versions the later release has the greater value; UPPER is fixed at
        /// 99, so versions added before it do not change its number.
        /// </summary>
        UNKNOW,
        /// <summary>
        /// 极早版本
        /// </summary>
        CAD2008,
        /// <summary>
        /// 极早版本
        /// </summary>
        CAD2010,
        /// <summary>
        /// 旧版本
        /// </summary>
        CAD2013,
        /// <summary>
        /// 旧版本
        /// </summary>
        CAD2014,
        /// <summary>
        /// 主流版本
        /// </summary>
        CAD2015,
        /// <summary>
        /// 主流版本
        /// </summary>
        CAD2016,
        /// <summary>
        /// 主流版本
        /// </summary>
        CAD2017,
        /// <summary>
        /// 主流版本
        /// </summary>
        CAD2018,
        /// <summary>
        /// 主流版本
        /// </summary>
        CAD2019,
        /// <summary>
        /// 支持版本
        /// </summary>
        CAD2020,
        /// <summary>
        /// 支持版本
        /// </summary>
        CAD2021,
        /// <summary>
        /// 支持版本
        /// </summary>
        CAD2022,
        /// <summary>
        /// 支持版本
        /// </summary>
        UPPER = 99,
    }
    /// <summary>
    /// 图纸Palette编辑类型
    /// </summary>
    public enum emPaletteType
    {
        /// <summary>
        /// None is 0, so an unset palette type is None; Compose here is 3.
        /// </summary>
        None,
        Tools,
        Entity,
        Compose,
    }
    public enum emOpenFormType
    {
        /// <summary>
        /// New is 0, so an unset emOpenFormType reads as New rather than Edit.
        /// </summary>
        New,
        Edit,
    }
    public enum emDataType
    {
        /// <summary>
        /// 未知类型
        /// </summary>
        None,
        ///枚举类型
        Enum,
        /// 字符串类型
        String,
        /// <summary>
        /// 双精度浮点类型
        /// </summary>
        Double,
        /// <summary>
        /// 整型
        /// </summary>
        Integer,
        /// <summary>
        /// 定点高精度浮点类型
        /// </summary>
        Decimal,
        /// <summary>
        /// Float is last at 6, and None at 0 stands for an unknown type and is also what an unset
        /// field holds.
        /// </summary>
        Float
    }
    /// <summary>
    /// 标注楼面类型
    /// </summary>
    public enum emFloor
    {
        /// <summary>
        /// None is fixed at 0 and has no Description, so a label lookup for it finds no attribute.
        /// The floors then count upward with height: NegativeSecondFloor 1, NegativeFirstFloor 2,
        /// FirstFloor 3, SecondFloor 4, on to EighteenFloor 20 and RoofTop 21.
        /// </summary>
        None = 0,
        /// <summary>
        /// 地下二层
        /// </summary>
        [System.ComponentModel.Description("负二层")]
        NegativeSecondFloor,
        /// <summary>
        /// 地下一
        /// </summary>
        [System.ComponentModel.Description("负一层")]
        NegativeFirstFloor,
        /// <summary>
        /// 一层
        /// </summary>
        [System.ComponentModel.Description("一层")]
        FirstFloor,
        /// <summary>
        /// 二层
        /// </summary>
        [System.ComponentModel.Description("二层")]
        SecondFloor,
        /// <summary>
        /// Because values rise with height, comparing two members by value orders them from lowest
        /// to highest floor. A floor inserted before RoofTop would change RoofTop's number from 21.
        /// </summary>
        [System.ComponentModel.Description("三层")]
        ThirdFloor,
        [System.ComponentModel.Description("四层")]
        ForthFloor,
        [System.ComponentModel.Description("五层")]
        FifthFloor,
        [System.ComponentModel.Description("六层")]
        SixthFloor,
        [System.ComponentModel.Description("七层")]
        SeventhFloor,
        [System.ComponentModel.Description("八层")]
        EighthFloor,
        [System.ComponentModel.Description("九层")]
        NinethFloor,
        [System.ComponentModel.Description("十层")]
        TenFloor,
        [System.ComponentModel.Description("十一层")]
        ElevenFloor,
        [System.ComponentModel.Description("十二层")]
        TwelveFloor,
        [System.ComponentModel.Description("十三层")]
        ThirteenFloor,
        [System.ComponentModel.Description("十四层")]
        FourteenFloor,
        [System.ComponentModel.Description("十五层")]
        FifteenFloor,
        [System.ComponentModel.Description("十六层")]
        SixteenFloor,
        [System.ComponentModel.Description("十七层")]
        SeventeenFloor,
        [System.ComponentModel.Description("十八层")]
        EighteenFloor,
        /// <summary>
        /// RoofTop has the highest value, 21, so it sorts above every numbered floor.
        /// </summary>
        [System.ComponentModel.Description("顶楼")]
        RoofTop,
    }
    /// <summary>
    /// 获取当前标注楼面类型
    /// </summary>
    public enum emFindFloor
    {
        /// <summary>
        /// 当前删除层
        /// </summary>
        Current,
        /// <summary>
        /// 查找上一个存在层
        /// </summary>
        Prev,
        /// <summary>
        /// 查找下一个存在层
        /// </summary>
        Next,
    }
    /// <summary>
    /// 图纸图框样式
    /// </summary>
    public enum emBinType
    {
        /// <summary>
        /// None is 0, so an unset frame style is None rather than Rectangle or Round.
        /// </summary>
        None,
        /// <summary>
        /// 矩形图框
        /// </summary>
        Rectangle ,
        /// <summary>
        /// 圆形图框
        /// </summary>
        Round
    }
    /// <summary>
    /// 语言类型
    /// </summary>
    public enum emLanguage
    {
        /// <summary>
        /// ZH_CN is 0, so an unset language value reads as Chinese; its two values match the _ZH_CN
        /// and _EN_US suffixes in emHoleTagStyle.
        /// </summary>
        ZH_CN,
        EN_US, 
    }

    //其他获取洞孔图
    public enum emHoleDirection
    {
        /// <summary>
        /// Each member after None names a source view and a target view. Except for
        /// VirticalViewToVirticalView, which goes from plan to plan, they come in pairs with
        /// opposite directions: hole view, front elevation and left elevation each appear both to
        /// and from the plan view.
        /// </summary>
        [System.ComponentModel.Description("无")]
        None,
        [System.ComponentModel.Description("平面到洞孔")]
        VirticalViewToHoleView,
        [System.ComponentModel.Description("洞孔到平面")]
        HoleViewToVirticalView,
        [System.ComponentModel.Description("平面到立面正视图")]
        VirticalViewToElevationFront,
        [System.ComponentModel.Description("立面正视图到平面")]
        ElevationFrontToVirticalView,
        [System.ComponentModel.Description("平面到立面左视图")]
        VirticalViewToElevationLeft,
        [System.ComponentModel.Description("立面左视图到平面")]
        ElevationLeftToVirticalView,
        [System.ComponentModel.Description("平面到平面")]
        VirticalViewToVirticalView,
    }
    public enum emDynamicType
    {
        /// <summary>
        /// ObjectId is 0 and Compose is 1; this Compose is separate from emPaletteType.Compose,
        /// which has the value 3.
        /// </summary>
        ObjectId,
        Compose,
    }
    //动态参数属性
    public enum emDynamicPropType
    {
        /// <summary>
        /// Visible is 0, so an unset dynamic property type reads as Visible rather than Stretch.
        /// </summary>
        Visible,
        Stretch,
    }
    //辅助线画线方式
    public enum emDrawLineType
    {
        /// <summary>
        /// None is 0, so an unset line-drawing mode is neither Horizontal nor Vertical.
        /// </summary>
        None,
        Horizontal,
        Vertical,
    }
    public enum emLoginMode
    {
        /// <summary>
        /// None is 0, so an unset login mode is neither Local nor Remote.
        /// </summary>
        None,
        Local, 
        Remote
    }

    /// <summary>
    /// 数据库处理方式
    /// </summary>
    public enum emDBHandle
    {
        /// <summary>
        /// New is 0, so an unset emDBHandle reads as New rather than Modify or Delete.
        /// </summary>
        New,
        Modify,
        Delete
    }

    /// <summary>
    /// 数据库方式
    /// </summary>
    public enum emDBSearchType
    {
        /// <summary>
        /// Database is 0, so an unset search type reads as Database rather than WebAPI.
        /// </summary>
        Database,
        WebAPI,
    }

    public enum emHoleTagStyle
    {
        /// <summary>
        /// None is 0; the other members pair a tag kind with a language, with the Chinese members
        /// at 1 and 2 and the English members at 3 and 4.
        /// </summary>
        [System.ComponentModel.Description("无")]
        None,
        [System.ComponentModel.Description("中文预埋")]
        EmbeddedParts_ZH_CN,        
        [System.ComponentModel.Description("中文受力点")]
        LoadPoint_ZH_CN,

        [System.ComponentModel.Description("英文预埋")]
        EmbeddedParts_EN_US,
        [System.ComponentModel.Description("英文受力点")]
        LoadPoint_EN_US,
    }
}
