/*
 * Collects the assistant's shared settings as static members of one class: interface and status
 * texts, input validation patterns with their numeric bounds, server endpoint templates, network
 * timing values, local file paths, and SQL templates for undoing and redoing item moves. Most
 * members are compile-time constants, which callers inline when they are built. The static
 * readonly and mutable static fields are set by the type initializer in textual order, so a field
 * built from another must stay below it. The per-user database path and connection string stay
 * null until SetUserInfo runs, so it must be called before anything reads them.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace YouaAssistant.Config
{
    /// <summary>
    /// Every member is static, so the class carries no instance state. Constants here are copied
    /// into each caller at compile time, so a changed value reaches other assemblies only when they
    /// are rebuilt.
    /// </summary>
    public class ApplicationConfig
    {
        /// <summary>
        /// Fixed texts for dialogs and notices; none of them take format arguments.
        /// </summary>
        public const string CLIENT_DLG_CAPTION = "有啊店铺助手";
        public const string AUTOMESSAGEBOX = "为了您虚拟商品的安全，有啊助手暂不支持自动发货的商品，请登录有啊网站来管理自动发货商品!";
        public const string SYNCMESSAGE = "同步店铺会用网站上的商品信息覆盖本地商品信息，根据商品数量不同大概需要1至10分钟。";
        public const string SETTEMEPLATETOOLTIPS = "到线上设置运费模板，设置完成后需要重新启动店铺助手";
        public const string BATCHHOSTXBNOTNULL = "请选择有商品类别的商品编辑消费者保障信息！";
        public const string BATCHHOSTXBTIPS = "您只能批量编辑同一商品类目下的商品的消费者保障信息！";

        public const int SRV_ECHO_PERIOD = 3600 * 1000; // 在一个小时内，系统会进行一次属性和子属性更新。
        public const int SRV_UPDATE_KEYATT_TIME = 2; //但凡超过两小时才更新属性的都进行后台更新，
        /// <summary>
        /// This value has no ×1000 factor, unlike SRV_ECHO_PERIOD, so the two numbers are not
        /// interchangeable.
        /// </summary>
        public const int SRV_UPDATE_KEYATT_PERIOD = 3600; //设置小于三小时，大于两小时更新属性和子属性为一小时执行队列中的一个

        public const string CLIENT_PROCESS_NAME = "YouaAssistant";
        /// <summary>
        /// Accepts "0", an unsigned integer of one to five digits with no leading zero, or an empty
        /// string. For example, "12345" matches the first alternative, while "012" and "100000"
        /// fail, so five digits keep input within MAX_INT.
        /// </summary>
        public const string INTEGER_PAT = @"(^[1-9][0-9]{0,4}$)|(^0$)|^$";
        public const int MIN_INT_0 = 0;
        /// <summary>
        /// REGEX_INTEGER accepts "0", so enforcing the lower bound of 1 needs a separate numeric
        /// comparison.
        /// </summary>
        public const int MIN_INT_1 = 1;
        public const int MAX_INT = 99999;

        /// <summary>
        /// Accepts "0" or up to six digits without a leading zero, optionally followed by a dot and
        /// zero to two decimals, or an empty string. "999999.99" and "1." match, while "0.123" and
        /// "1000000" fail.
        /// </summary>
        public const string FLOAT_PAT = @"(^(([1-9][0-9]{0,5})|0)(\.[0-9]{0,2})?$)|^$";
        public const double MIN_FLOAT_0 = 0.0;
        /// <summary>
        /// "0" and "0.00" both pass REGEX_CURRENCY, so the 0.01 minimum has to be checked on the
        /// parsed number.
        /// </summary>
        public const double MIN_FLOAT_1 = 0.01;
        public const double MAX_FLOAT = 999999.99;

        /// <summary>
        /// Built once during type initialization with string.Format and the current culture, so the
        /// decimal separator in MAX_FLOAT follows the culture active at that moment.
        /// </summary>
        public static readonly string TIP_ERROR_FLOAT_FORMAT_0 = string.Format("数值范围：{0}~{1}", MIN_FLOAT_0, MAX_FLOAT);
        public static readonly string TIP_ERROR_FLOAT_FORMAT_1 = string.Format("数值范围：{0}~{1}", MIN_FLOAT_1, MAX_FLOAT);
        public static readonly string TIP_ERROR_INT_FORMAT_0 = string.Format("数值范围：{0}~{1}", MIN_INT_0, MAX_INT);
        public static readonly string TIP_ERROR_INT_FORMAT_1 = string.Format("数值范围：{0}~{1}", MIN_INT_1, MAX_INT);

        /// <summary>
        /// Both Regex instances are shared by all callers and are built from the two pattern
        /// constants above.
        /// </summary>
        public static readonly Regex REGEX_INTEGER = new Regex(INTEGER_PAT);
        public static readonly Regex REGEX_CURRENCY = new Regex(FLOAT_PAT);

        /// <summary>
        /// Pipe-separated label and pattern pairs, six in all; a pair that lists several extensions
        /// separates them with semicolons. Adding an entry needs both a label and a pattern so the
        /// pairs stay even.
        /// </summary>
        public const string IMAGE_FILE_FILTER = @"所有图片|*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.tiff|BMP图片(*.bmp)|*.bmp|GIF图片(*.gif)|*.gif|JPEG图片(*.jpg)|*.jpg;*.jpeg|PNG图片(*.png)|*.png|TIF图片(*.tif)|*.tif;*.tiff";

        /// <summary>
        /// Plain comma-separated header text with no quoting, so a column name cannot contain a
        /// comma.
        /// </summary>
        public const string CLIENT_CSV_HEAD_STR = "Written by YouaAssistant";
        public const string CLIENT_CSV_COLUMN_HEAD_STR = @"商品名称,商品类目";

        /// <summary>
        /// Declared static readonly rather than const, so other assemblies read it at run time
        /// instead of baking it in when they are built.
        /// </summary>
        public readonly static string CLIENT_VERSION = "1.5.0.0";

        public const int SRV_ID_LENGTH = 24;

        /// <summary>
        /// These delays are mutable statics, unlike the constants around them, so code can change
        /// them while the program runs.
        /// </summary>
        public static int SRV_TIME_GET_DELAY_MS = 100;

        public static int SRV_TIME_GET_SHORT_DELAY_MS = 50;

        /// <summary>
        /// SRV_UPLOAD_LAG_MS is declared below, but as a const its value of 1000 is known at
        /// compile time, so this field starts at 1000 whatever the declaration order.
        /// </summary>
        public static int SRV_TIME_POST_DELAY_MS = SRV_UPLOAD_LAG_MS;

        public const int SRV_UPLOAD_LAG_MS = 1000;

        public const int SRV_DOWNLOAD_LAG_MS = 500;

        public const int SRV_REQUEST_TIMEOUT = 30000;

        public const int AUTO_RECONNECT_DEALY_MS = 5000;

        public const int MAX_RETRY = 5;

        /// <summary>
        /// Tolerance for comparing doubles, since values such as prices cannot be tested reliably
        /// with ==.
        /// </summary>
        public const double EPS = 0.0001;

        public const int UPLOAD_COUNT = 10;

        public const int PROGRESS_NUM = 50;

        /// <summary>
        /// Eighteen comma-separated column names, in the order a matching CSV row is expected to
        /// follow.
        /// </summary>
        public const string YOUA_CSV_HEADERS = @"商品名称,商品类目,省,城市,商品价格,商品数量,商品购买限制,商品有效期,运费,发票,保修,新旧程度,商品描述,商品图片,商品属性,商品自定义属性,橱窗推荐,商品图片";

        /// <summary>
        /// Server address prefixes; the endpoint constants below join a prefix and a path at
        /// compile time.
        /// </summary>
        public const string URL_PREFIX_PASSPORT = @"http://passport.baidu.com";
        public const string URL_PREFIX_SUCC = @"http://www.baidu.com/";
        public const string URL_PREFIX_PASSPORT_SECURETY = @"https://passport.baidu.com";
        public const string URL_PREFIX_PASSPORT_SECURETY_QA = @"https://db-testing-psp01.db01.baidu.com:8443";
        public const string URL_PREFIX_YOUA_BAIDU_COM = @"http://youa.baidu.com";
        public const string URL_PREFIX_AUTO_UPDATE = @"http://zhaoshang.baidu.com/content/file/youaassistant";
        public const string URL_PREFIX_IMG_UP = @"http://imgup.youa.baidu.com";
        public const string URL_PREFIX_IMG_DOWN = @"http://img.youa.baidu.com";

        public const string URL_LOGIN = @"http://passport.baidu.com/?login&tpl=cc&tpl_reg=cc&u=http://www.baidu.com/";
        public const string URL_LOGIN_SUCC = @"http://www.baidu.com/";
        public const string URL_LOGIN_ALLOW_LIST_0 = @"https://passport.baidu.com/?login";
        public const string URL_LOGIN_ALLOW_LIST_1 = @"https://db-testing-psp01.db01.baidu.com:8443/?login";
        public const string URL_LOGIN_ALLOW_LIST_2 = @"javascript:newverifypic();";
        /// <summary>
        /// Holds five entries built from the constants above. The array field is readonly, but its
        /// elements can still be reassigned by any caller.
        /// </summary>
        public static readonly string[] URL_LOGIN_WHITE_LIST = new string[] { URL_LOGIN, URL_LOGIN_SUCC, URL_LOGIN_ALLOW_LIST_0, URL_LOGIN_ALLOW_LIST_1, URL_LOGIN_ALLOW_LIST_2 };

        public const string URL_COOKIE = @"http://youa.baidu.com";
        public const string URL_COOKIE_IMG = @"http://imgup.youa.baidu.com";

        public const string URL_VERSION_CONFIG = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/config";
        public const string URL_AUTO_UPDATE = URL_PREFIX_AUTO_UPDATE + @"/YouaAssistantUpdateSetup.msi";
        public const string URL_USER_STATUS = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/privileges";

        public const string URL_PUBLIC_CATEGORY = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/shopcat";
        /// <summary>
        /// Templates with {0} and similar format items are meant for string.Format; this one takes
        /// a single root id.
        /// </summary>
        public const string URL_DOWNLOAD_ITEM_CATS = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/item?type=scat&rootid={0}";
        public const string URL_ADD_ITEMCAT = URL_PREFIX_YOUA_BAIDU_COM + @"/_u/assis/itemcat/add";
        public const string URL_DEL_ITEMCAT = URL_PREFIX_YOUA_BAIDU_COM + @"/_u/assis/itemcat/del";
        public const string URL_MOV_ITEMCAT = URL_PREFIX_YOUA_BAIDU_COM + @"/_u/assis/itemcat/move";

        /// <summary>
        /// Each template takes one format item: a category id here and a search word in the next.
        /// </summary>
        public const string URL_PUBLIC_CLASSES = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/class?icid={0}";
        public const string URL_SEARCH_CLASSES = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/cse?w={0}";

        public const string URL_PUBLIC_ATT = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/attr?";

        /// <summary>
        /// Four format items in order: catid, catpid, off and rn.
        /// </summary>
        public const string URL_DOWNLOAD_LIST = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/itemcat?catid={0}&catpid={1}&off={2}&rn={3}";
        public const string URL_DOWNLOAD_ITEM_BASIC = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/item?rootid={0}&type=basic";
        /// <summary>
        /// Three format items in order: type, off and rn.
        /// </summary>
        public const string URL_DOWNLOAD_ITEM_BASIC_SEQ = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/itemlist?type={0}&off={1}&rn={2}";
        public const int LIMIT_DOWNLOAD_ITEM_BASIC = 50;
        public const string URL_DOWNLOAD_ITEM_DESC = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/item?rootid={0}&type=desc";
        public const string URL_ADD_ITEM = URL_PREFIX_YOUA_BAIDU_COM + @"/_u/assis/item/add";
        public const string URL_MOD_ITEM = URL_PREFIX_YOUA_BAIDU_COM + @"/_u/assis/item/mod";
        public const string URL_BAT_ON = URL_PREFIX_YOUA_BAIDU_COM + @"/_u/assis/item/on";
        public const string URL_BAT_OFF = URL_PREFIX_YOUA_BAIDU_COM + @"/_u/assis/item/off";
        public const string URL_DEL_ITEM = URL_PREFIX_YOUA_BAIDU_COM + @"/_u/assis/item/del";
        public const string URL_UPLOAD_PIC = URL_PREFIX_IMG_UP + @"/_u/assis/uppic";

        public const string URL_DOWNLOAD_PIC = URL_PREFIX_IMG_DOWN + @"/image/pic/item";

        public const string URL_DOWNLOAD_SC_TEMPLATE = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/sctpl";

        /// <summary>
        /// Takes a single version value as its format item.
        /// </summary>
        public const string URL_DOWNLOAD_XB_ICID_LABEL = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/xb/?version={0}";

        public const string URL_CMS_HELP = "http://co.youa.baidu.com/content/help/A1/2009-02-11/144439213576.html";

        public const string URL_MY_YOUA = URL_PREFIX_YOUA_BAIDU_COM + @"/my";
        /// <summary>
        /// Both templates take a pid and differ only in the m parameter, which is key here and attr
        /// for the sub-attribute request.
        /// </summary>
        public const string URL_GET_KEYATT = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/sp/0?m=key&pid={0}";
        public const string URL_GET_SUBATT = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/sp/0?m=attr&pid={0}";
        /// <summary>
        /// Takes begin, end and pn; rn is fixed at 10 inside the template, so the page size cannot
        /// be changed through the arguments.
        /// </summary>
        public const string URL_GET_DEAL = URL_PREFIX_YOUA_BAIDU_COM + @"/assis/0/order?begin={0}&end={1}&pn={2}&rn=10";

        public const string URL_SET_SCTPL = URL_PREFIX_YOUA_BAIDU_COM + @"/user/0/seller/0/sctpl";

        //认证头，固定写法
        public const string AUTHOR_STR = "Basic AUTH_CREDENTIALS_PLACEHOLDER";

        //成功时返回的数据具有唯一特征，固定写法
        public const string RESPONSE_MATCH_STR = "\"err\":\"ok\",\"iid\":\"";

        public const string RESPONSE_DEBUG_STR = "<script type=\"text/javascript\">";

        public const int USER_HISTORY_LEN = 5;

        /// <summary>
        /// Resolved during type initialization. If the runtime cannot supply this code page, the
        /// exception surfaces as a TypeInitializationException on the first access to any static
        /// field or method of this class.
        /// </summary>
        public readonly static Encoding DEFAULT_ENCODING = Encoding.GetEncoding("gb2312");

        /// <summary>
        /// Base for every path below; the fields that follow are initialized in order, so moving
        /// one above this line would pass null to Path.Combine and fail during type initialization.
        /// </summary>
        public readonly static string SYSTEM_START_DIR = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Null and 0 until SetUserInfo assigns them.
        /// </summary>
        public static string USER_NAME;
        public static int USER_STATUS = 0;

        public static string PATH_DB_GLOBAL = Path.Combine(SYSTEM_START_DIR, "Data\\Global\\global");
        public static string PATH_DB_USER;

        /// <summary>
        /// Computed once during type initialization with a "data source= " prefix, so assigning
        /// PATH_DB_GLOBAL later does not update this string.
        /// </summary>
        public static string DB_G_CONNECTION_STR = string.Format("data source= {0}", PATH_DB_GLOBAL);
        public static string DB_U_CONNECTION_STR;

        public readonly static string PATH_PIC = Path.Combine(SYSTEM_START_DIR, "Images");
        public readonly static string PATH_LOG = Path.Combine(SYSTEM_START_DIR, "YOUALog");

        public const int PIC_MAX_COUNT = 4;

        public const int ITEM_NAME_MAXLENGTH = 60;

        public const int PIC_MAX_SIZE = 1024;
        /// <summary>
        /// 1024 × 512 = 524288.
        /// </summary>
        public const int PIC_MAX_FILE_SIZE = 1024 * 512;
        public const long PIC_JPG_QUALITY = 90;

        /// <summary>
        /// Stores the user name and status and derives that user's database file path and
        /// connection string from the start directory. For "abc", the path becomes the start
        /// directory plus Data\Users\abc, and the connection string becomes "data source= "
        /// followed by that path. Calling it again overwrites all four fields for the new user.
        /// </summary>
        public static void SetUserInfo(string username,string sid,int userstatus)
        {
            USER_NAME = username;
            USER_STATUS = userstatus;
            // The user name is appended to the relative folder with string concatenation before
            // combining, using Windows backslash separators.
            PATH_DB_USER = Path.Combine(SYSTEM_START_DIR, "Data\\Users\\" + username);
            // Rebuilt on every call, unlike the global connection string, so it always matches the
            // latest PATH_DB_USER.
            DB_U_CONNECTION_STR = string.Format("data source= {0}", PATH_DB_USER);
        }

        //提示
        public const string TIP_WARN = "信息";
        public const string TIP_ERROR = "错误";
        public const string TIP_INFO = "信息";
        public const string TIP_PLEASE_SELECT = "请选择";
        public const string TIP_SINGLE_INSTANCE = "已经有一个“有啊卖家助理”的实例在运行，不能开启新实例！";
        public const string TIP_INIT_FATAL = "初始化失败，可能是操作系统或软件环境原因，请重试！";
        public const string TIP_NOT_SELLER = "登录用户不具有卖家权限";
        public const string TIP_FREEZE = "卖家账号被冻结";
        public const string TIP_GET_SRV_VERSION = "正在获取更新信息，请稍候";
        public const string TIP_CRITICAL_UPDATE = "检测到关键更新，必须升级才能继续使用。点击【确定】开始升级，点击【取消】退出程序。";
        public const string TIP_OPTIONAL_UPDATE = "检测到更新版本，是否立刻升级？";
        public const string TIP_SRV_UNAVAILABLE = "服务暂不可用，请稍候重试！";
        public const string TIP_DOWNLOAD_UPDATER = "正在下载新版本...";
        /// <summary>
        /// Takes two format items: the kilobytes downloaded so far and the total.
        /// </summary>
        public const string TIP_DOWNLOAD_UPDATER_PROCESS = "已下载 {0}KB / {1}KB";
        public const string TIP_DOWNLOAD_UPDATER_NEWEST = "已经是最新版本，无需升级！";
        public const string TIP_DOWNLOAD_UPDATER_CANCEL = "程序升级被取消，程序即将退出，下次启动时会再次自动升级";
        public const string TIP_DOWNLOAD_UPDATER_ERROR = "升级失败，程序即将退出，下次启动时会再次自动升级";
        public const string TIP_ERROR_FOR_BATHPICTURE = "未添加图片，意味着批量删除商品图片，您确定吗？";
        public const string TIP_IMPORT_IMAGE_CRUPT = "您提交的图片不存在，或格式有误，请重新选择。";
        /// <summary>
        /// Takes the width and height limits as {0} and {1}; the next message takes a single size
        /// in k.
        /// </summary>
        public const string TIP_IMPORT_IMAGE_DIMENSION = "您提交的图片尺寸超过{0}x{1}像素，请缩小图片尺寸。";
        public const string TIP_IMPORT_IMAGE_SIZE = "您提交的图片大小超过{0}k，请缩小图片大小。";
        public const string TIP_ERROR_FOR_HTMLOVERLENGTH = "编辑失败，部分商品详情超过3万个汉字或者6万个字符。";
        public const string TIP_PROGRAM_FATAL = "程序出现致命错误，点击【确定】以退出";

        //上传过程状态
        public const string UPLOAD_STATUS_SUCCESS = "上传成功！";

        /// <summary>
        /// Status texts for one item's upload result, one per kind of failure.
        /// </summary>
        public const string UPLOAD_STATUS_EDITED = "本次编辑，待上传";
        public const string UPLOAD_STATUS_ICID = "上传失败，未选择商品分类";
        public const string UPLOAD_STATUS_ATTR = "上传失败，商品属性不完整";
        public const string UPLOAD_STATUS_DUP = "上传失败，上传的商品与线上商品名重复";
        public const string UPLOAD_STATUS_ITEM_OR_CATEGORY_NOT_EXIST = "上传失败，商品或所选店铺分类不存在";
        public const string UPLOAD_STATUS_INPUT = "上传失败，商品格式有误";
        public const string UPLOAD_STATUS_LIMIT = "上传失败，商品数达到上限";
        public const string UPLOAD_STATUS_ANTISPAM = "上传失败，商品内容包含敏感词汇";
        public const string UPLOAD_STATUS_PRICE = "上传失败，标准商品的价格不合理";




        //交易类型
        public const string DEAL_TYPE_NORMAL = "普通商品交易";
        /// <summary>
        /// Display texts for deal types, deal states and shipping methods.
        /// </summary>
        public const string DEAL_TYPE_VIRTUAL = "虚拟商品交易";
        public const string DEAL_TYPE_AUTO = "自动发货交易";

        public const string DEAL_STATUS_BOUGHT = "等待买家付款";
        public const string DEAL_STATUS_PAID = "买家已付款，等待卖家发货";
        public const string DEAL_STATUS_SENT = "卖家已发货，等待买家确认";
        public const string DEAL_STATUS_CLOSED = "卖家关闭交易";
        public const string DEAL_STATUS_END = "交易完成";

        public const string SHIP_POST = "普通邮寄";
        public const string SHIP_EXPRESS = "快递邮寄";
        public const string SHIP_NONE = "不需要邮寄";



        //操作提示

        public const string TIP_CREATE_DESC = "您可以使用空白模板新建商品，也可以选择编辑保存的自定义模板新建商品。";
        public const string TIP_CREATE_TEMP_DESC = "您可以创建商品模板，保存后新建商品时可以直接使用。";
        public const string TIP_SYNC_SHOP_DESC = "将线上店铺所有商品同步到本地。";
        public const string TIP_DELETE_ITEM_DESC = "仅移除商品，与线上同步后可删除网页商品。";
        public const string TIP_SYNC_CLASSEX_DESC = "将线上店铺内的商品分类同步到线下。";

        /// <summary>
        /// Contains embedded \n line breaks so the tip shows on several lines.
        /// </summary>
        public const string TIP_UPLOAD_DESC = "上传商品有两个作用：\n 1、原有的下载商品编辑后上传，会覆盖线上现有商品。\n 2、助手中新建的商品上传，会在网页新发布一个商品。";
        public const string TIP_DOWNLOAD_DESC = "从网页下载的商品将覆盖本地商品。";

        public const string TIP_ERROR_DESC_LENGTH = "商品描述的长度范围为1~30000字符";

        public const string TIP_ERROR_NECESSARY_ATTR = "商品必填属性未填";

        //操作提示
        public const string TIP_STR = "您将要删除“{0}”下的“{1}”。分类下的所有商品，将移动到“{2}”根目录下。删除操作将不可撤销。您确认么？";

        public const string TIP_ERROR_OVERLENGTH_MESSAGE = "编辑失败，部分商品名称超过30个汉字或者60个字符。";

        public const string TIP_ERROR_OVERLENGTH = "编辑失败，商品名称超过30个汉字或者60个字符。";
        public const string TIP_ERROR_BATHCAT_NULL = "未选择分类，意味着批量删除商品的店内分类，您确定吗？";

        //操作提示

        public const string TIP_CANCEL = "放弃";
        public const string TIP_COMPLETE = "完成";

        public const string TIP_DOWNLOAD1 = "正在为您下载商品，请稍候";
        public const string TIP_DOWNLOAD2 = "商品下载完成！";
        /// <summary>
        /// Takes the current item's index and then the total count; the upload variant below has
        /// the same shape.
        /// </summary>
        public const string TIP_DOWNLOAD3 = "当前正在为您下载第{0}个商品，共{1}个。";

        public const string TIP_UPLOAD1 = "正在为您上传商品，请稍候";
        public const string TIP_UPLOAD2 = "商品上传完成！";
        public const string TIP_UPLOAD3 = "当前正在为您上传第{0}个商品，共{1}个。";

        /// <summary>
        /// Each sync message takes one format item that is shown after the label.
        /// </summary>
        public const string TIP_CLASS_SYNC = "正在同步商品类目 {0}";
        public const string TIP_CLASS_SYNC_ERROR = "同步商品分类失败";
        public const string TIP_ATT_SYNC = "正在同步属性 {0}";
        public const string TIP_XB_SYNC = "正在同步消费者保障  {0}";
        public const string TIP_KEYATT_SYNC = "正在同步标准属性  {0}";
        public const string TIP_SUBATT_SYNC = "正在同步子属性  {0}";

        public const string CAPTION_UPDATER = "新版本提示";

        public const string CATEGORY_SAME_LEVEL_ERR = "商品不能同时存在同级目录中！";
        public const string CATEGORY_PARENT_LEVEL_ERR = "商品不能同时存在上级目录中！";
        /// <summary>
        /// The limit of five appears only in these message texts; no numeric constant in this class
        /// holds it.
        /// </summary>
        public const string CATEGORY_COUNT_LIMIT = "只能选择五个类别！";

        public const string COPY_ERROR = "失败：应该复制到另一个分类下。";
        public const string COPY_ERROR1 = "失败：最多能属于五个分类。";
        public const string COPY_ERROR2 = "失败：目标目录下已经包含该商品。";

        public const string MOVE_ERROR = "失败：应该移动到另一个分类下。";
        public const string MOVE_ERROR1 = "失败：最多能属于五个分类。";
        public const string MOVE_ERROR2 = "失败：目标目录下已经包含该商品。";
        public const string MOVE_ERROR3 = "失败：线上商品不能移动到本地商品。";

        #region 上传信息
        /// <summary>
        /// Each upload summary takes one count as its format item.
        /// </summary>
        public const string UPLOAD_INFO_CREATE="新建商品{0}项";
        public const string UPLOAD_INFO_MODIFY = "编辑商品{0}项";
        public const string UPLOAD_INFO_DELETE="删除商品{0}项";
        public const string UPLOAD_INFO_ONLINE="上架商品{0}项";
        public const string UPLOAD_INFO_OFFLINE="下架商品{0}项";
        public const string UPLOAD_INFO_MODIFY_CAT="修改商品所属分类{0}项";
        #endregion
        /// <summary>
        /// 属性文件的必填项提示
        /// </summary>
        public const string ATTRIBUTE_ERROR = "是必填项，请填写完整";

        #region 下载信息
        public const string DOWNLOAD_RESULT_FAIL_INFO="下载失败";
        public const string DOWNLOAD_RESULT_SUCCESS_INFO = "下载成功";

        #endregion

        #region 上传信息
        public const string UPLOAD_RESULT_SUCCESS_INFO="上传成功";
        public const string UPLOAD_RESULT_FAIL_INFO="上传失败";
        #endregion

        /// <summary>
        /// 网络不通时报的消息
        /// </summary>
        public const string CONNECT_FAIL_INFO = "网络不通,请稍后再试";

        public const string TIP_SELECT_PATH = "请选择存储位置！";
        public const string TIP_SYNC_XB = "正在同步类目消保信息";

        public const int PAGE_COUNT = 10;

        /// <summary>
        /// 假如保存时，那么前面添加save从数据库恢复时，把“save”去掉，执行恢复SQL
        /// </summary>
        public const string REVERT_ACTION_SELL_OR_STOCK_COPY_FROM_NOCLASS_TO_CLASS = "update r_item_localcat set lcid = {0} where item_loc_id= {1} and lcid= {2}|delete from u_action_history where id={0}";
        /// <summary>
        /// Each revert and restore template holds one or more SQL statements separated by '|'.
        /// Format items start again at {0} in later statements, and the {0} in the history delete
        /// is the history row id, not the category id used by the first statement. Formatting the
        /// whole string in one call would give both the same argument.
        /// </summary>
        public const string REVERT_ACTION_SELL_OR_STOCK_COPY_FROM_CLASS_TO_NOCLASS = "delete from r_item_localcat where item_loc_id = {0} and lcid=0|insert into r_item_localcat(item_loc_id,lcid,deleted) values({0},{1},{2})|delete from u_action_history where id={0}";
        public const string REVERT_ACTION_SELL_OR_STOCK_COPY_FROM_CLASS_TO_CLASS_EXISTS = "update r_item_localcat set deleted=1 where item_loc_id = {0} and lcid={1}|delete from u_action_history where id={0}";
        public const string REVERT_ACTION_SELL_OR_STOCK_COPY_FROM_CLASS_TO_CLASS_NOT_EXISTS = "delete from r_item_localcat where item_loc_id= {0} and lcid={1}|delete from u_action_history where id={0}";
        public const string REVERT_ACTION_SELL_OR_STOCK_MOVE_FROM_NOCLASS_TO_CLASS = "update r_item_localcat set lcid={0} where item_loc_id={1} and lcid={2}|delete from u_action_history where id={0}";
        public const string REVERT_ACTION_SELL_OR_STOCK_MOVE_FROM_CLASS_TO_NOCLASS = "delete from r_item_localcat where item_loc_id = {0} and lcid=0|insert into r_item_localcat(item_loc_id,lcid,deleted) values({0},{1},{2})|delete from u_action_history where id={0}";
        public const string REVERT_ACTION_SELL_OR_STOCK_MOVE_FROM_CLASS_TO_CLASS = "update r_item_localcat set lcid= {0} where item_loc_id= {1} and lcid= {2}|delete from u_action_history where id={0}";
        /// <summary>
        /// Reverting this move and restoring it write opposite item_status values: this revert sets
        /// 1 and the matching restore sets 3.
        /// </summary>
        public const string REVERT_ACTION_FROM_SELL_TO_STOCK = "update t_item set item_status=1 where loc_id={0}|update t_item set loc_on={0} where loc_id={1}";
        public const string REVERT_ACTION_FROM_STOCK_TO_SELL = "update t_item set item_status=3 where loc_id={0}|update t_item set loc_on={0} where loc_id={1}";
        public const string REVERT_ACTION_FROM_CATEGORY_DELETE_ITEM = "update r_item_localcat set deleted=0 where lcid={0} and item_loc_id={1}|delete from u_action_history where id={0}";
        public const string REVERT_ACTION_FROM_CATEGORY_DELETE_ITEM_SPECIAL = "delete from r_item_localcat where item_loc_id={0} and lcid=0|insert into r_item_localcat(item_loc_id,lcid,deleted) values({0},{1},{2})|update r_item_localcat set deleted=0 where item_loc_id={0} and lcid={1}|delete from u_action_history where id={0}";
        /// <summary>
        /// The link rows are deleted before the item row, then the history entry is removed.
        /// </summary>
        public const string REVERT_ACTION_FROM_LOCAL_COPY_TO_SELL_OR_STOCK = "delete from r_item_localcat where item_loc_id={0}|delete from t_item where loc_id={0}|delete from u_action_history where id={0}";
        public const string REVERT_ACTION_FROM_LOCAL_MOVE_TO_SELL_OR_STOCK = "insert into r_item_localcat(item_loc_id,lcid,deleted) values({0},{1},{2})|update t_item set loc_type=0,item_status=-1 where loc_id={0}|delete from u_action_history where id={0}";
        /// <summary>
        /// These local-to-local and recycle templates leave u_action_history untouched, unlike the
        /// sell or stock templates above.
        /// </summary>
        public const string REVERT_ACTION_FROM_LOCAL_MOVE_TO_LOCAL = "update r_item_localcat set lcid= {0} where item_loc_id= {1} and lcid= {2}";
        public const string REVERT_ACTION_FROM_LOCAL_COPY_TO_LOCAL = "delete from r_item_localcat where item_loc_id={0}|delete from t_item where loc_id={0}";
        public const string REVERT_ACTION_FROM_LOCAL_MOVE_TO_RECYCLE = "update t_item set loc_delete=0 where loc_id={0}|update r_item_localcat set deleted=0 where lcid={0} and item_loc_id={1}";
        public const string REVERT_ACTION_FROM_SELL_OR_STORE_MOVE_TO_RECYCLE = "update r_item_localcat set deleted=0 where lcid={0} and item_loc_id={1}|delete from u_action_history where id={0}";
        public const string REVERT_ACTION_DELETE_ITME = "update t_item set loc_delete=0 where loc_id={0}|update r_item_localcat set deleted=0 where item_loc_id ={0} and lcid={1}";

        /// <summary>
        /// The restore templates redo the action and insert a fresh u_action_history row tagged
        /// 'ADD' or 'DEL' with cat_id2 set to 0, where the matching revert template deleted one.
        /// </summary>
        public const string RESTORE_ACTION_SELL_OR_STOCK_COPY_FROM_NOCLASS_TO_CLASS = "update r_item_localcat set lcid={0} where item_loc_id = {1} and lcid={2}| insert into u_action_history(action_type,cat_id1,cat_id2,item_loc_id) values('ADD',{0},0,{1})|update u_action_history set undo=undo+'{0}' where ";
        public const string RESTORE_ACTION_SELL_OR_STOCK_COPY_FROM_CLASS_TO_NOCLASS = "update r_item_localcat set lcid={0} where item_loc_id = {1} and lcid={2}|delete from r_item_localcat where item_loc_id = {0} and lcid>0 | insert into u_action_history(action_type,cat_id1,cat_id2,item_loc_id) values('DEL',{0},0,{1})";
        public const string RESTORE_ACTION_SELL_OR_STOCK_COPY_FROM_CLASS_TO_CLASS_EXISTS = "update r_item_localcat set deleted=0 where item_loc_id = {0} and lcid= {1}| insert into u_action_history(action_type,cat_id1,cat_id2,item_loc_id) values('ADD',{0},0,{1})";
        public const string RESTORE_ACTION_SELL_OR_STOCK_COPY_FROM_CLASS_TO_CLASS_NOT_EXISTS = "Insert into r_item_localcat(item_loc_id,lcid) values ({0},{1})| insert into u_action_history(action_type,cat_id1,cat_id2,item_loc_id) values('ADD',{0},0,{1})";
        public const string RESTORE_ACTION_SELL_OR_STOCK_MOVE_FROM_NOCLASS_TO_CLASS = "update r_item_localcat set lcid={0} where item_loc_id = {1} and lcid={2}| insert into u_action_history(action_type,cat_id1,cat_id2,item_loc_id) values('ADD',{0},0,{1})";
        public const string RESTORE_ACTION_SELL_OR_STOCK_MOVE_FROM_CLASS_TO_NOCLASS = "update r_item_localcat set lcid={0} where item_loc_id = {1} and lcid= {2}|delete from r_item_localcat where item_loc_id = {0} and lcid>0|insert into u_action_history(action_type,cat_id1,cat_id2,item_loc_id) values('DEL',{0},0,{1})";
        /// <summary>
        /// A move between classes records two history rows, a 'DEL' and then an 'ADD'.
        /// </summary>
        public const string RESTORE_ACTION_SELL_OR_STOCK_MOVE_FROM_CLASS_TO_CLASS = "update r_item_localcat set lcid={0} where item_loc_id = {1} and lcid= {2}|insert into u_action_history(action_type,cat_id1,cat_id2,item_loc_id) values('DEL',{0},0,{1})|insert into u_action_history(action_type,cat_id1,cat_id2,item_loc_id) values('ADD',{0},0,{1})";
        /// <summary>
        /// A single statement with two format items: loc_on first, then the loc_id.
        /// </summary>
        public const string RESTORE_ACTION_FROM_SELL_TO_STOCK = "update t_item set item_status=3,loc_on={0} where loc_id={1}";
        public const string RESTORE_ACTION_FROM_STOCK_TO_SELL = "update t_item set item_status=1 ,loc_on={0} where loc_id={1}";
        public const string RESTORE_ACTION_FROM_CATEGORY_DELETE_ITEM = "update r_item_localcat set deleted=1 where lcid={0} and item_loc_id={1}|insert into u_action_history(action_type,cat_id1,cat_id2,item_loc_id) values('DEL',{0},0,{1})";
        public const string RESTORE_ACTION_FROM_CATEGORY_DELETE_ITEM_SPECIAL = "delete from r_item_localcat where item_loc_id={0}|insert into r_item_localcat(item_loc_id,lcid) values({0},{1})|insert into u_action_history(action_type,cat_id1,cat_id2,item_loc_id) values('DEL',{0},0,{1})";
        /// <summary>
        /// Consists only of a format item, so the full statement text comes from the argument; the
        /// same holds for the local copy-to-local restore.
        /// </summary>
        public const string RESTORE_ACTION_FROM_LOCAL_COPY_TO_SELL_OR_STOCK = "{0}";
        public const string RESTORE_ACTION_FROM_LOCAL_MOVE_TO_SELL_OR_STOCK = "delete from r_item_localcat where item_loc_id={0} and lcid={1}|update t_item set loc_type=1,item_status={0} where loc_id={1}|insert into u_action_history(action_type,cat_id1,cat_id2,item_loc_id) values('ADD',{0},0,{1})";
        public const string RESTORE_ACTION_FROM_LOCAL_MOVE_TO_LOCAL = "update r_item_localcat set lcid= {0} where item_loc_id= {1} and lcid= {2}";
        public const string RESTORE_ACTION_FROM_LOCAL_COPY_TO_LOCAL = "{0}";
        public const string RESTORE_ACTION_FROM_LOCAL_MOVE_TO_RECYCLE = "update t_item set loc_delete=1 where loc_id={0}|update r_item_localcat set deleted=1 where lcid={0} and item_loc_id={1}";
        public const string RESTORE_ACTION_FROM_SELL_OR_STORE_MOVE_TO_RECYCLE = "update r_item_localcat set deleted=1 where lcid={0} and item_loc_id={1}|insert into u_action_history(action_type,cat_id1,cat_id2,item_loc_id) values('DEL',{0},0,{1})";
        /// <summary>
        /// Marks every link row of the item as deleted, while the matching revert template restores
        /// only the row for one lcid.
        /// </summary>
        public const string RESTORE_ACTION_DELETE_ITME = "update t_item set loc_delete=1 where loc_id={0}|update r_item_localcat set deleted=1 where item_loc_id ={0}";

        /// <summary>
        /// Callback with no arguments, raised when a long operation finishes.
        /// </summary>
        public delegate void CompletedEventHandler();

        /// <summary>
        /// Callback that receives the current progress as an integer.
        /// </summary>
        public delegate void ProgressHandler(int progress);
    }

}
