/*
 * Shared base for MVC controllers that show stored messages in a paged grid. The constructor
 * creates proxies for the message, country code and PBX services. Its actions move or delete
 * messages, show one message and stream attachments. OnUpdateItems turns the grid's filter fields
 * into search criteria and fetches one page from the message service. It then rewrites each row's
 * source, sender, recipient and subject as HTML before handing the rows back to the grid.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using VeltaBex.CountryCode;
using VeltaBex.GUI;
using VeltaBex.GUI.MessageQueue;
using VeltaBex.Message;
using GarmeNia.Util;
using EltaTor;
using EltaTor.Templates.CategoryList;
using EltaTor.Templates.Grid;

namespace MelleTra.GUI.MessageHistory
{
  public abstract class AbstractMessageHistoryController : GenericGridController<MessageHistorySearchFilterProperties>
  {
    private const string EmailRegex = @"^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,4}$";
    /// <summary>
    /// Number of characters of subject or content kept in the grid cell before "..." is added.
    /// </summary>
    private const int SubjectLength = 25;

    protected IMessageManagerGUIService guiService;
    protected ICountryCodeService countryCodeService;
    protected IPBXGUIService pbxguiService;

    #region Constructors ...

    protected AbstractMessageHistoryController()
    {
      guiService = CreateWCFService<IMessageManagerGUIService>();
      countryCodeService = CreateWCFService<ICountryCodeService>();
      pbxguiService = CreateWCFService<IPBXGUIService>();
    }

    public ViewResult InitMoveMessages(bool extension)
    {
      return View("~/GUI/Views/MessageHistory/MoveMessages.cshtml", new GenericEventArgs<bool>(extension));
    }

    public void MoveMessages(string[] ids, MessageFolder folder)
    {
      // All ids go to the service in one call, with the folder converted by FromFolder.
      guiService.SetMessageStates(ids, folder.FromFolder());
    }

    public ViewResult GetMessageDetails(string messageID)
    {
      MongoDBMessage item = guiService.GetMessageFromMessageID(messageID);
      if (item != null)
      {
        return View("~/GUI/Views/MessageHistory/MessageDetails.cshtml", item);
      }

      // An unknown id yields an empty ViewResult rather than an error.
      return new ViewResult();
    }

    public FileResult GetAttachment(string fileName)
    {
      // A null path means the file could not be resolved, and the action then returns null.
      string filePath = AttachmentUtility.GetPhysicalPath(fileName);
      if (filePath != null)
      {
        // A Content-Disposition header that is already set is left alone. Otherwise only the bare
        // file name is sent, never the physical directory.
        if (Response.Headers["Content-Disposition"] == null)
        {
          Response.Headers["Content-Disposition"] = string.Format("filename={0}", System.IO.Path.GetFileName(filePath));
        }

        // The check is case-sensitive and only looks at how the path ends, so "x.MP3" takes the
        // octet-stream branch.
        return new FilePathResult(filePath,
                                           (filePath.EndsWith("mp3") || filePath.EndsWith("wav")
                                              ? @"Content-Type: audio/mpeg"
                                              : "Content-Type: application/octet-stream"));
      }

      return null;
    }

    #endregion

    #region GenericGridController Implementation ...

    protected override GridDisplayProperties CreateDisplayProperties(MessageHistorySearchFilterProperties filters)
    {
      return new GridDisplayProperties()
      {
        CanCheckItems = true,
        ShowRowNumbers = true,
        GridColor = CategoryColor.Messages,
        HeaderText = "Message history",
        SmallFont = true,
        GridImage = "/DllResources/BrireRex/GUI/Content/images/sms_compose_envelope.png",
        GridImageMargin = "0px 5px 5px 0px"
      };
    }

    protected override void OnDeleteItems(MessageHistorySearchFilterProperties gridProperties, string[] ids, bool removeRules)
    {
      // Deletes by id only. The removeRules argument is not passed on.
      guiService.DeleteMessages(ids);
    }

    protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
    {
      List<IGridColumnDefinition> columns = new List<IGridColumnDefinition>();

      // The second argument names the row property shown. Columns without a Width keep the grid
      // default.
      columns.Add(new TextGridColumn("Creation time", "CreationTime") { Width = 150 });
      columns.Add(new TextGridColumn("Source", "Source") { Width = 150 });
      columns.Add(new TextGridColumn("Sender", "Sender"));
      columns.Add(new TextGridColumn("Recipient", "Recipient"));
      columns.Add(new TextGridColumn("Subject", "Subject"));
      columns.Add(new TextGridColumn("Type", "MessageType") { Width = 100 });
      columns.Add(new TextGridColumn("Status", "MessageStatus") { Width = 120 });
      columns.Add(new TextGridColumn("Details", "Details") { Width = 70 });

      return columns;
    }

    #endregion

    protected string GetSubjectInfoHtml(string subject, string messageContent, string rowContent)
    {
      // Falls back in order: subject, then content cut to 200 characters plus "...", then empty.
      // For example, a 250-character content with no subject shows its first 200 characters
      // followed by "...".
      string subjectText = !string.IsNullOrEmpty(subject)
                              ? subject
                              : (!string.IsNullOrEmpty(messageContent)
                                   ? messageContent.Length > 200
                                       ? messageContent.Substring(0, 200) + "..."
                                       : messageContent
                                   : string.Empty);
      // rowContent is inserted as given, so callers must encode it, while the hover text is
      // encoded here. The generated id links the visible span to its hidden "_info" div.
      return string.Format(@"
                    <div id=""subject_{0}"" style=""display:inline; margin:0px !important;"" class=""subjectInfo"">
                    <span>{1}</span>
                    <div id=""subject_{0}_info"" class=""hidden"">
                    <span style=""width:400px;word-wrap:break-word;"">{2}</span>
                    </div>
                    </div>", UniqueIdGenerator.GenerateId(), rowContent, HttpUtility.HtmlEncode(subjectText));
    }

    protected override List<IGridControlItem> OnUpdateItems(string gridId, MessageHistorySearchFilterProperties gridProperties, out int rowCount)
    {
      SearchCriteria<MongoDBMessage> search;
      // Criteria built from an example message are used only if at least one filter field is set.
      // Otherwise an empty criteria object asks for an unfiltered page.
      if (!string.IsNullOrEmpty(gridProperties.General)
        || gridProperties.MessageStatus != DeliveryStatus.All
        || !string.IsNullOrEmpty(gridProperties.MessageType)
        || !string.IsNullOrEmpty(gridProperties.Recipient)
        || !string.IsNullOrEmpty(gridProperties.Source)
        || !string.IsNullOrEmpty(gridProperties.Sender)
        || !string.IsNullOrEmpty(gridProperties.Folder))
      {
        // The filter values are carried on a MongoDBMessage used as a query example. Source is
        // also set as its destination, and General becomes the free-text term.
        MongoDBMessage message = new MongoDBMessage(gridProperties.Source, null, gridProperties.Sender,
                                                    gridProperties.Recipient, null, 10, gridProperties.MessageStatus) { MessageType = gridProperties.MessageType };
        message.SetDestination(gridProperties.Source);

        search = new SearchCriteria<MongoDBMessage>(message, gridProperties.General);
      }
      else
      {
        search = new SearchCriteria<MongoDBMessage>();
      }

      // Get the list of MongoDB messages filtered by the defined criteria
      MessageFolder? folder = !string.IsNullOrEmpty(gridProperties.Folder)
                                ? (MessageFolder)Enum.Parse(typeof(MessageFolder), gridProperties.Folder)
                                : (MessageFolder?)null;
      // The folder is null when no folder filter is given. Enum.Parse throws on a folder name that
      // MessageFolder does not define. The sort direction is passed on as its enum name.
      var list = guiService.GetMessageHistoryInfos(gridProperties.PageIndex, gridProperties.ItemsPerPage, gridProperties.OrderBy,
                                              gridProperties.OrderDirection.ToString(), search, folder);

      // Transform the list of MongoDB messages into a displayable list of information
      var items = new List<IGridControlItem>();
      foreach (MongoDBMessage msg in list.Items)
      {
        MessageHistoryInfoDisplay display = new MessageHistoryInfoDisplay(msg);

        // A source that the PBX knows as an extension becomes a link to its details page,
        // URL-encoded in the query and HTML-encoded in the text. Any other source is only encoded.
        if (!string.IsNullOrEmpty(display.Source))
        {
          var dp = pbxguiService.GetExtensionInfo(display.Source);
          if (dp != null)
          {
            display.Source = string.Format("<a href='/{0}/{1}?id={2}'>{3}</a>", dp.DetailsURL.Controller, dp.DetailsURL.Action,
                                           HttpUtility.UrlEncode(display.Source), HttpUtility.HtmlEncode(display.Source));
          }
          else
          {
            display.Source = HttpUtility.HtmlEncode(display.Source);
          }
        }

        if (!string.IsNullOrEmpty(display.Sender))
        {
          // An SMS sender of 8 characters or more, for example "+3612345", is replaced by HTML
          // from the country code service. An address that matches EmailRegex becomes a mailto
          // link. Anything else is encoded.
          if (display.Sender.Length >= 8 && display.MessageType == "SMS")
          {
            display.Sender = countryCodeService.GetCountryCodeInformationHtml(display.Sender);
          }
          else if (Regex.IsMatch(display.Sender, EmailRegex))
          {
            display.Sender = string.Format("<a href=\"mailto:{0}\">{0}</a>", display.Sender);
          }
          else
          {
            display.Sender = HttpUtility.HtmlEncode(display.Sender);
          }
        }

        if (!string.IsNullOrEmpty(display.Recipient))
        {
          // Same three-way choice as for the sender.
          if (display.Recipient.Length >= 8 && display.MessageType == "SMS")
          {
            display.Recipient = countryCodeService.GetCountryCodeInformationHtml(display.Recipient);
          }
          else if (Regex.IsMatch(display.Recipient, EmailRegex))
          {
            display.Recipient = string.Format("<a href=\"mailto:{0}\">{0}</a>", display.Recipient);
          }
          else
          {
            display.Recipient = HttpUtility.HtmlEncode(display.Recipient);
          }
        }

        string shortSubject;
        if (string.IsNullOrEmpty(display.Subject) && !string.IsNullOrEmpty(display.MessageContent))
        {
          // Content is cut to 25 characters before the line breaks are removed, so the cell can
          // show fewer than 25 characters. For example, 30 characters of content give their first
          // 25 characters plus "...".
          shortSubject = display.MessageContent.Length > SubjectLength
                           ? display.MessageContent.Substring(0, SubjectLength).Replace("\n", "").Replace("\r", "") + "..."
                           : display.MessageContent.Replace("\n", "").Replace("\r", "");
        }
        else
        {
          // A null subject counts as empty. Substring is only reached when the length is above 25,
          // so Subject is not null there.
          shortSubject = (display.Subject ?? string.Empty).Length > SubjectLength ? display.Subject.Substring(0, SubjectLength).Replace("\n", "").Replace("\r", "") + "..." : (display.Subject ?? string.Empty).Replace("\n", "").Replace("\r", "");
        }

        // shortSubject is encoded here because GetSubjectInfoHtml inserts it as given. The full
        // subject or content goes to the hover text.
        display.Subject = GetSubjectInfoHtml(display.Subject, display.MessageContent, HttpUtility.HtmlEncode(shortSubject));

        // The link only calls the client-side getMessageDetails function with the message id.
        display.Details = string.Format("<a href=\"#\" onclick=\"getMessageDetails('{0}')\">Details</a>", display.MessageID);

        items.Add(display);
      }

      // The row count comes from the service's result, not from the number of items built for this
      // page.
      rowCount = list.RowCount;
      return items;
    }
  }
}
