/*
 * Shared types for a web GUI: list-view templates, notification entries, upload path helpers,
 * upgrade version data, and many service contracts and enums. ListViewController<PM> leaves
 * display properties, page model, layout parts, item loading and deletion to subclasses, and
 * itself only wraps loaded items and a row count into a ListViewControl. ItemTemplateModel and
 * ListViewModel carry that control, its LayoutParts and a page model to the views.
 * NotificationEntry, VersionInfo and the enums marked DataContract are shaped for serialization.
 * UploadUtility turns a bare file name into a virtual path, a URL or a physical path under one
 * Content/Uploads folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Web;
using System.Web.Mvc;
using System.Xml.Serialization;

using EltaTor.Templates.Grid;

using GarmeNia;
using GarmeNia.Settings;

namespace EltaTor.Templates.Listview
{
  #region Classes

/// <summary>
/// Context for rendering one item: the list view, its layout, the page model and the item.
/// RowNumber and ItemIndex are separate values that nothing here ties together, so whoever builds
/// the model sets both.
/// </summary>
public class ItemTemplateModel
{
  public EltaTor.Templates.Listview.ListViewControl ListView { get; set; }

  public EltaTor.Templates.Listview.LayoutParts LayoutParts { get; set; }

  public EltaTor.Templates.Grid.GridPageModelData PageModel { get; set; }

  public EltaTor.Templates.Grid.IGridControlItem Item { get; set; }

  public int RowNumber { get; set; }

  public int ItemIndex { get; set; }
}

public class LayoutParts
{
  public string HeaderView { get; set; }

  public string AdditionalHeaderView { get; set; }

  public string UpdateView { get; set; }

  public string ItemTemplate { get; set; }

  public string BodyView { get; set; }

  public string NoItemsFoundText { get; set; }

  /// <summary>
  /// Only the header, update and item-template views come from the caller. BodyView defaults to
  /// "ListView/Body" and NoItemsFoundText to "No items found", and both can be overwritten later.
  /// AdditionalHeaderView stays null unless set.
  /// </summary>
  public LayoutParts(string header, string update, string itemTemplate)
  {
    HeaderView = header;
    UpdateView = update;
    ItemTemplate = itemTemplate;
    BodyView = "ListView/Body";
    NoItemsFoundText = "No items found";
  }
}

/// <summary>
/// Fixes the filter type to GridFilterProperties and the control type to ListViewControl, leaving
/// PM open. Every member except CreateControlModel stays abstract, so a concrete list page must
/// supply display properties, page model, layout parts, loading and deletion.
/// </summary>
public abstract class ListViewController<PM> : AbstractListViewController<GridFilterProperties, ListViewControl, PM>
{
  #region Protected members

  protected override abstract GridDisplayProperties CreateDisplayProperties(GridFilterProperties filters);

  protected override abstract PM CreatePageModel(string gridId);

  protected override abstract LayoutParts LayoutParts { get; }

  /// <summary>
  /// Arguments are handed straight to ListViewControl, but in a different order: displayProperties
  /// moves ahead of items and rowCount. Keep this in mind when either signature changes.
  /// </summary>
  protected override ListViewControl CreateControlModel(string controlID, GridFilterProperties filters, List<IGridControlItem> items, int rowCount, GridDisplayProperties displayProperties)
  {
    return new ListViewControl(controlID, filters, displayProperties, items, rowCount);
  }

  /// <summary>
  /// As an out parameter, rowCount must be assigned on every path before an implementation returns.
  /// </summary>
  protected override abstract List<IGridControlItem> OnUpdateItems(string gridId, GridFilterProperties gridProperties, out int rowCount);

  protected override abstract void OnDeleteItems(GridFilterProperties gridProperties, string[] ids, bool removeRules);

  #endregion
}

/// <summary>
/// PageModel is typed object so a ListViewModel can hold any controller's PM without being generic.
/// Readers must cast it back to the concrete type.
/// </summary>
public class ListViewModel
{
  public LayoutParts LayoutParts { get; set; }

  public ListViewControl ListView { get; set; }
  public object PageModel { get; set; }

  public ListViewModel(ListViewControl listView, LayoutParts layoutParts, object pageModel)
  {
    LayoutParts = layoutParts;
    ListView = listView;
    PageModel = pageModel;
  }
}
#endregion
}

namespace EltaTor.Templates.Notifications
{
  #region Classes

/// <summary>
/// The constructor starts with an empty list, so Notifications is never null unless a caller
/// assigns null through the setter.
/// </summary>
public class GeneralNotificationModel : EltaTor.Templates.Notifications.INotificationModel
{
  public List<NotificationEntry> Notifications { get; set; }

  public GeneralNotificationModel()
  {
    this.Notifications = new List<NotificationEntry>();
  }
}

[DataContract]
public class NotificationEntryCustomModel
{
  public NotificationEntryCustomModel() { }
}

/// <summary>
/// Only properties marked DataMember cross the data-contract boundary. The SystemNotificationId
/// constant is not part of the serialized shape.
/// </summary>
[DataContract]
public class NotificationEntry
{
  public const string SystemNotificationId = "system";

  [DataMember]
  public string ExtensionID { get; set; }

  [DataMember]
  public NotificationLevel Level { get; set; }

  [DataMember]
  public string Message { get; set; }

  [DataMember]
  public string TemplateName { get; set; }

  [DataMember]
  public NotificationTypes Type { get; set; }

  [DataMember]
  public NotificationIds NotificationID { get; set; }

  /// <summary>
  /// Leaves every property at its default: strings null (including TemplateName), Level Warning,
  /// Type Normal. NotificationID is 0, which is no named member because NotificationIds starts at
  /// 1000.
  /// </summary>
  public NotificationEntry() { }

  /// <summary>
  /// Same as the five-argument constructor with Type set to NotificationTypes.Normal.
  /// </summary>
  public NotificationEntry(string ownerExtensionId, NotificationIds notificationId, NotificationLevel level, string message)
    : this(ownerExtensionId, notificationId, level, message, NotificationTypes.Normal) { }

  /// <summary>
  /// Both non-default constructors set TemplateName to "Message". Change it after construction to
  /// use another template.
  /// </summary>
  public NotificationEntry(string ownerExtensionId, NotificationIds notificationId, NotificationLevel level, string message, NotificationTypes type)
  {
    ExtensionID = ownerExtensionId;
    Level = level;
    Message = message;
    TemplateName = "Message";
    Type = type;
    NotificationID = notificationId;
  }
}
#endregion
}

namespace EltaTor
{
  #region Classes

/// <summary>
/// Static helpers that resolve bare file names against the single uploads folder.
/// </summary>
public static class UploadUtility
{
  /// <summary>
  /// Resolved once, in the static initializer, through HttpContext.Current. The first use of
  /// UploadUtility must therefore happen while a request context exists; otherwise the type fails
  /// to initialize.
  /// </summary>
  private static string uploadsDirectory = HttpContext.Current.Server.MapPath("~/Content/Uploads");

  /// <summary>
  /// Plain concatenation with no checks: "a.png" gives "~/Content/Uploads/a.png".
  /// </summary>
  public static string GetVirtualPath(string fileName)
  {
    return "~/Content/Uploads/" + fileName;
  }
  /// <summary>
  /// Only the file name survives Path.GetFileName, so any directory is dropped. For example
  /// "D:\site\Content\Uploads\sub\a.png" becomes "/Content/Uploads/a.png".
  /// </summary>
  public static string GetUrlPathFromPhysicalPath(string filePath)
  {
    string fileName = Path.GetFileName(filePath);
    return string.Format("/Content/Uploads/{0}", fileName);
  }
  /// <summary>
  /// Returns null both for a null name and for a file that does not exist, so callers cannot tell
  /// the two cases apart.
  /// </summary>
  public static string GetPhysicalPath(string fileName)
  {
    if (fileName == null) return null;
    string path = Path.Combine(uploadsDirectory, fileName);
    if (!File.Exists(path)) return null;
    else return path;
  }

  /// <summary>
  /// Returns null when GetPhysicalPath does, otherwise a read-only stream that also allows other
  /// readers. The caller owns the stream and must dispose it. File.Open can still throw if the file
  /// is removed or locked after the existence check.
  /// </summary>
  public static Stream Open(string fileName)
  {
    string filePath = GetPhysicalPath(fileName);
    if (filePath == null) return null;
    else return File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
  }
}

/// <summary>
/// Version is a public string field. UpgradeVersion parses it on every read, so "2.1.0" yields
/// 2.1.0, while null or malformed text throws.
/// </summary>
public class VersionInfo
{
  public string Version;

  public Version UpgradeVersion
  {
    get
    {
      return System.Version.Parse(this.Version);
    }
  }

  /// <summary>
  /// XmlSerializer writes this list as a Details element containing one Detail element per string.
  /// </summary>
  [XmlArray("Details"), XmlArrayItem("Detail", typeof(String))]
  public List<String> Details { get; set; }

  public string InstallUrl { get; set; }

}

/// <summary>
/// Mutable static layout paths shared by every view that reads them; assigning one changes it for
/// the whole application.
/// </summary>
public class ViewConfig
{
  public static string Layout = "~/Views/Themes/v1.1/_Layout.cshtml";
  public static string LandingLayout = "~/Views/Themes/Landing/Landing.cshtml"; 
}
#endregion

#region Enums

[DataContract]
public enum ExtensionType
{
  [EnumMember]
  Extension,

  [EnumMember]
  OutsideLine,

  [EnumMember]
  Other,

  [EnumMember]
  Hidden,

  [EnumMember]
  InternalVoiceMail
}
#endregion

#region Interfaces

public interface IAuthorizationProvider
{
  bool OnAuthorization(AuthorizationContext filterContext);
}

public interface IControllerMetadata
{
  string ControllerName { get; }
}

[ServiceContract]
public interface INotificationService
{
  [OperationContract]
  string SendEmail(string emailAddress, string messageSubject, string messageContent);

  [OperationContract]
  string SendForgetPasswordEmail(string emailAddress, string href);

  [OperationContract]
  string TryResetPassword(string newPassword, string id);
}

[ServiceContract]
public interface IUpgradeService
{
  [OperationContract]
  void StartUpgrade(VersionInfo versionInfo);

  [OperationContract]
  string GetUpgradeState();

  [OperationContract]
  void ResetUpgrade();

  [OperationContract]
  void FinishUpgrade();

  [OperationContract]
  void ExecuteCleanup();

  [OperationContract]
  VersionInfo GetVersionInfo();

  [OperationContract]
  Version GetCurrentOpsVersion();

  /// <summary>
  /// Reports through the bool whether there is a notification, and hands back the version data
  /// through the out parameter.
  /// </summary>
  [OperationContract]
  bool GetNewUpgradeNotification(out VersionInfo versionInfo);
}

public interface IWebGUICoreService
{
  void Start();
}

public interface IWebServer
{
  void Start();

  void Stop();

  void Restart();
}

[ServiceContract]
public interface IZipperGUIService
{
  /// <summary>
  /// filePaths is a params array, so callers can list paths individually after the archive file
  /// name.
  /// </summary>
  [OperationContract]
  string ZipContainFiles(string fileName, params string[] filePaths);

  [OperationContract]
  string ZipDirectory(string fileName, string directoryPath);

}
#endregion

/// <summary>
/// Used by IMenuItem.RelativeDirection together with InsertRelativeToID to place a menu item.
/// Before is the default value 0.
/// </summary>
public enum RelativeDirection
{
  Before,
  After,
  First,
  Last,
  Top,
  Admin
}

namespace BreadCrumbs
{
  [ServiceContract]
  public interface IBreadCrumbsService
  {
    [OperationContract]
    void AddFromBreadCrumbsAttribute(BreadCrumbsAttribute breadCrumbsAttribute);

    [OperationContract]
    void AddFromString(string parent, string children);

    [OperationContract]
    string GetUrl(string nodeName, List<SitemapNode> traversedNodes);

    [OperationContract]
    SitemapNode FindFromBreadCrumbsAttribute(BreadCrumbsAttribute breadCrumbsAttribute);

    [OperationContract]
    SitemapNode FindFromString(string nodeName);

    [OperationContract]
    SitemapNode FindFromBreadCrumbsAttributeTraversed(BreadCrumbsAttribute breadCrumbsAttribute, List<SitemapNode> traversedNodes);

    [OperationContract]
    SitemapNode FindFromStringTraversed(string nodeName, List<SitemapNode> traversedNodes);

    [OperationContract]
    List<SitemapNode> FindFromUri(Uri uri);
  }
}

namespace Config
{
  #region Interfaces

  /// <summary>
  /// Adds a lookup by user name to the generic collection store for PasswordRecoveryConfig.
  /// </summary>
  public interface IPasswordRecoveryConfigStore : IBaseCollectionConfigStore<PasswordRecoveryConfig>
  {
    PasswordRecoveryConfig GetConfigByUsername(string name);
  }
  #endregion
}

namespace ConfigGenerator.Attributes
{
  #region Classes

/// <summary>
/// Declared const rather than static readonly so the names can appear in attribute arguments, which
/// accept only constants.
/// </summary>
public static class DataTypeEx
{
  public const string ComboBox = "ComboBox";
  public const string ListBox = "ListBox";
  public const string CheckListBox = "CheckListBox";
  public const string RadioButton = "RadioButton";
  public const string RadioList = "RadioList";
  public const string Range = "Range";
  public const string Upload = "Upload";
  public const string Button = "Button";
  public const string TextArea = "TextArea";
  public const string Link = "Link";
  public const string Text = "Text";
  public const string Hidden = "Hidden";
  public const string AddressbookEntry = "AddressbookEntry";
  public const string WeekCalendar = "WeekCalendar";
}
#endregion
}

namespace ExampleSolutions
{
  #region Enums

/// <summary>
/// Members with a Display attribute carry a readable name for the UI. The rest (Addressbook,
/// Preferences, Security, API and the last few) carry none here.
/// </summary>
[DataContract]
public enum SolutionCategory
{
  [EnumMember]
  Addressbook,

  [EnumMember]
  [Display(Name = "Call recording")]
  CallRecording,

  [Display(Name = "HTTP API")]
  [EnumMember]
  HttpApi,

  [Display(Name = "Javascript API")]
  [EnumMember]
  JavascriptApi,

  [EnumMember]
  [Display(Name = "Message queue")]
  MessageQueue,

  [EnumMember]
  Preferences,

  [EnumMember]
  [Display(Name = ".NET API")]
  OpsSdk,

  [EnumMember]
  Security,

  [Display(Name = "System status")]
  [EnumMember]
  SystemStatus,

  [Display(Name = "API extension")]
  [EnumMember]
  ApiExtension,

  [EnumMember]
  [Display(Name = "Call queue")]
  CallQueue,

  [Display(Name = "Conference room")]
  [EnumMember]
  ConferenceRoom,

  [Display(Name = "Dialer extension")]
  [EnumMember]
  DialerExtension,

  [Display(Name = "Echo/sound test")]
  [EnumMember]
  EchoSoundTest,

  [EnumMember]
  [Display(Name = "Email provider")]
  EmailProvider,

  [EnumMember]
  [Display(Name = "CCTV camera")]
  IpCamera,

  [Display(Name = "ISDN provider")]
  [EnumMember]
  IsdnProvider,

  [EnumMember]
  [Display(Name = "IVR extension")]
  IvrExtension,

  [Display(Name = "SQL GartaTor")]
  [EnumMember]
  SqlGartator,

  [EnumMember]
  [Display(Name = "PSTN provider")]
  PstnProvider,

  [EnumMember]
  [Display(Name = "Ring group")]
  RingGroup,

  [EnumMember]
  [Display(Name = "SMS Extension")]
  SmppExtension,

  [EnumMember]
  [Display(Name = "SMPP Connection")]
  SmppConnection,

  [Display(Name = "GSM modem connection")]
  [EnumMember]
  GsmModem,

  [Display(Name = "SQL authenticator")]
  [EnumMember]
  SqlAuthenticator,

  [Display(Name = "SQL logger")]
  [EnumMember]
  SqlLogger,

  [Display(Name = "SQL message reporter")]
  [EnumMember]
  SqlMessageReporter,

  [EnumMember]
  [Display(Name = "SQL call reporter")]
  SqlCallReporter,

  [EnumMember]
  [Display(Name = "SQL sms")]
  SqlSms,

  [Display(Name = "Users")]
  [EnumMember]
  User,

  [EnumMember]
  [Display(Name = "Voicemail")]
  VoiceMail,

  [EnumMember]
  [Display(Name = "VoIP provider")]
  VoipProvider,

  [Display(Name = "Webphone")]
  [EnumMember]
  WebphoneOutsideLine,

  [EnumMember]
  [Display(Name = "Webphone extension")]
  WebphoneExtension,

  [EnumMember]
  [Display(Name = "SIP extension")]
  SipExtension,

  [EnumMember]
  API,

  [EnumMember]
  HowToDisplaySIPAccountDetails,

  [EnumMember]
  InviteFriends,

  [EnumMember]
  Polling,

  [EnumMember]
  PublicService
}
#endregion
}

namespace Internal
{
  #region Interfaces

[ServiceContract]
public interface IAuthenticationManager
{
  [OperationContract]
  LoginResult Authenticate(LoginCredentials credentials);

  [OperationContract]
  bool ChangePassword(string userName, string oldPassword, string newPassword);
}

[ServiceContract]
public interface ICategoryService
{
  [OperationContract]
  List<CategoryDescription> GetExtensionCategory();

  [OperationContract]
  List<CategoryDescription> GetUserCategory();
}

[ServiceContract]
public interface ILncManager
{
  [OperationContract]
  LicenseInfo GetLicenseInfo();

  [OperationContract]
  void SetLicense(string serialNumber, string activationCode);
}

[ServiceContract]
public interface IUserManagement
{
  [OperationContract]
  bool ChangePassword(string username, string oldPassword, string newPassword);
}
#endregion

}

namespace MenuItems
{
  #region Interfaces

/// <summary>
/// A menu item's position comes from ParentID, InsertRelativeToID and the RelativeDirection
/// relative to that ID.
/// </summary>
public interface IMenuItem
{
  string ParentID { get; set; }

  string ID { get; set; }

  string Header { get; set; }

  string InsertRelativeToID { get; set; }

  RelativeDirection RelativeDirection { get; set; }

  bool IsSerparator { get; set; }
}
#endregion
}
}

namespace EltaTor.Templates.CategoryList
{
  #region Enums

/// <summary>
/// None is 0 and therefore the default for an unset field.
/// </summary>
public enum CategoryColor
{
  None,

  Blue,

  Green,

  Purple,

  Yellow,

  Red,

  Orange,

  Teal,

  DarkGreen,

  Messages,

  Users,

  gray
}
#endregion
}

namespace EltaTor.Templates.Details.Items
{
  #region Enums

/// <summary>
/// Panel is 0 and therefore the default target.
/// </summary>
public enum DetailsLoadTarget
{
  Panel,

  Content,

  Page,
  
  NewPage,

  Script,

  Control,

  NewWindow,

  PanelView,

  Parent,

  Tabber,

  Whole
}
#endregion

  #region Interfaces

public interface INamedItem
{
  string Name { get; set; }

  ActionLink ActionLink { get; set; }

}
#endregion
}

namespace EltaTor.Templates.Details.QuickSelect
{
  #region Enums

public enum ExtensionComboItemType
{
  ExtensionComboItem,

  ExtensionInstallItem
}
#endregion

  #region Interfaces

public interface IExtensionComboItem
{
  ExtensionComboItemType Type { get; }
}
#endregion
}

namespace EltaTor.Templates.Grid
{
  #region Interfaces

public interface IGridColumnDefinition
{
  string Name { get; }

  string PropertyName { get; }

  int Width { get; }

  bool IsOrdered { get; }
}

/// <summary>
/// Items are identified only by a string ID, the same type as the ids array given to OnDeleteItems.
/// </summary>
public interface IGridControlItem
{
  string ID { get; }
}
#endregion

  #region Enums

/// <summary>
/// Ascending is 0, so an unset direction sorts ascending.
/// </summary>
[DataContract]
public enum OrderDirection
{
  [EnumMember]
  Ascending,

  [EnumMember]
  Descending
}
#endregion
}

namespace EltaTor.Templates.Grid.Data
{
  #region Enums

/// <summary>
/// None is 0, the default for an unset search mode.
/// </summary>
[DataContract]
public enum SearchMode
{
  [EnumMember]
  None,

  [EnumMember]
  Quick,

  [EnumMember]
  Advanced,

  [EnumMember]
  AND,

  [EnumMember]
  Or,

  [EnumMember]
  Id,

  [EnumMember]
  Like,

  [EnumMember]
  Start,

  [EnumMember]
  Strict
}
#endregion
}

namespace EltaTor.Templates.Notifications
{
  #region Interfaces

public interface INotificationModel
{
  List<NotificationEntry> Notifications { get; }
}
#endregion

  #region Enums

/// <summary>
/// Values count up from Common = 1000, so InboundCallRule is 1001 and WebphoneNobodyAnswers is
/// 1025. Digits in a name do not set its value: ContactUsCode1005 is 1017. Inserting a member
/// mid-list renumbers every later one wherever numeric values are stored or compared.
/// </summary>
[DataContract]
public enum NotificationIds
{
  [EnumMember]
  Common = 1000,

  [EnumMember]
  InboundCallRule,

  [EnumMember]
  OutboundCallRule,

  [EnumMember]
  InboundMessageRule,

  [EnumMember]
  OutboundMessageRule,

  [EnumMember]
  RingingGroupNoMember,

  [EnumMember]
  NotAnsweredCalls,

  [EnumMember]
  HintConfigSipPhone,

  [EnumMember]
  NetworkCapturingOn,

  [EnumMember]
  LoggingDebug,

  [EnumMember]
  NoOperatorsForWebphone,

  [EnumMember]
  NoJobsForDialerExtension,

  [EnumMember]
  LearningModeEnabled,

  [EnumMember]
  OsIs32Bit,

  [EnumMember]
  TlsCertificateNotFound,

  [EnumMember]
  TlsModeDisabled,

  [EnumMember]
  AllIdleJobsHaveBeenDialed,

  [EnumMember]
  ContactUsCode1005,

  [EnumMember]
  DialPlanRuleCreation,

  [EnumMember]
  ExtensionNotUsed,

  [EnumMember]
  InboundRule,

  [EnumMember]
  OutboundRule,

  [EnumMember]
  SipMapping,

  [EnumMember]
  TLSConfiguration,

  [EnumMember]
  UNREGISTERED_VOIP_PHONE,

  [EnumMember]
  WebphoneNobodyAnswers
}

/// <summary>
/// Warning is 0, which is the Level of an entry built with the parameterless constructor.
/// </summary>
[DataContract]
public enum NotificationLevel
{
  [EnumMember]
  Warning,

  [EnumMember]
  Error,

  [EnumMember]
  Hint,

  [EnumMember]
  Information
}

/// <summary>
/// Several names repeat those in NotificationIds but the values differ. InboundCallRule is 1 here
/// and 1001 there, so never cast between the two enums.
/// </summary>
[DataContract]
public enum NotificationTypes
{
  [EnumMember]
  Normal,

  [EnumMember]
  InboundCallRule,

  [EnumMember]
  OutboundCallRule,

  [EnumMember]
  InboundMessageRule,

  [EnumMember]
  OutboundMessageRule,

  [EnumMember]
  IncomingCallNotification,

  [EnumMember]
  OutgoingCallNotification,

  [EnumMember]
  IncomingMessageNotification,

  [EnumMember]
  OutgoingMessageNotification,

  [EnumMember]
  MissedCall,

  [EnumMember]
  OffersPage,

  [EnumMember]
  SipMapping
}
#endregion
}
