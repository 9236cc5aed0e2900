/*
 * Queues, routes and paces messages between message-source handlers and message-sender handlers,
 * persisting every state change through MessageDao. EnqueueMessage either stores a message against
 * its registered source or routes and hands it straight to a destination sender or extension. A
 * one-second timer then shares a per-second budget of slots: the budget first pulls queued
 * messages from sources out of the database and routes them, then lets senders dequeue. Handlers
 * are registered lazily the first time routing meets them, and slotLock guards the handler
 * dictionaries and the rate. Outcomes reported by handlers come back through the On* methods,
 * which save the delivery status and re-raise the manager's own events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using log4net;
using VeltaBex;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.GUI.Extension;
using VeltaBex.Log;
using VeltaBex.Message;
using VeltaBex.Message.Email;
using VeltaBex.Message.MessageTemplate;
using VeltaBex.MessageQueue;
using ZenvoNo.MessageManager;
using GarmeNia;
using GarmeNia.License;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;

namespace ZenvoNo.MessageComponents
{
  /// <summary>
  /// Exported through MEF as the IMessageQueueManager. Each registered handler is keyed by its
  /// ExtensionID in one of two dictionaries, and its events are forwarded to this class's events.
  /// </summary>
  [Export(typeof(IMessageQueueManager))]
  public class MessageQueueManager : IMessageQueueManager
  {
    /// <summary>
    /// Interval of the sharing timer in milliseconds, so one tick is one second and the slot budget
    /// is a per-second rate.
    /// </summary>
    public const int SlotTimerInterval = 1000;
    /// <summary>
    /// Queue limit handed to every handler when it is registered.
    /// </summary>
    public const int MaxQueueSize = 10000;
    /// <summary>
    /// Rate used when SetMessagesPerSecond or SetMessagesPerMinute is given -1.
    /// </summary>
    public const int MaxMessagePerSecond = 1000;

    #region Events

    /// <summary>
    /// Backing stores for the public events below. Subscribers are added and removed through the
    /// custom accessors and are invoked by Raise in the matching On* method.
    /// </summary>
    private readonly FastSmartWeakEvent<EventHandler<MessageEventArgs>> messageNotSent;
    private readonly FastSmartWeakEvent<EventHandler<MessageEventArgs>> messageQueued;
    private readonly FastSmartWeakEvent<EventHandler<MessageEventArgs>> messageSending;
    private readonly FastSmartWeakEvent<EventHandler<MessageEventArgs>> incomingMessage;

    /// <summary>
    /// These three are raised only for handlers registered as senders, because sources subscribe
    /// only to NotSent and Sent.
    /// </summary>
    private readonly FastSmartWeakEvent<EventHandler<MessageEventArgs>> messageDelivered;
    private readonly FastSmartWeakEvent<EventHandler<MessageEventArgs>> messageSent;
    private readonly FastSmartWeakEvent<EventHandler<MessageEventArgs>> messageUndelivered;

    public event EventHandler<MessageEventArgs> MessageNotSent
    {
      add
      {
        messageNotSent.Add(value);
      }
      remove
      {
        messageNotSent.Remove(value);
      }
    }

    public event EventHandler<MessageEventArgs> MessageQueued
    {
      add
      {
        messageQueued.Add(value);
      }
      remove
      {
        messageQueued.Remove(value);
      }
    }

    public event EventHandler<MessageEventArgs> MessageSending
    {
      add
      {
        messageSending.Add(value);
      }
      remove
      {
        messageSending.Remove(value);
      }
    }

    public event EventHandler<MessageEventArgs> IncomingMessage
    {
      add
      {
        incomingMessage.Add(value);
      }
      remove 
      {
        incomingMessage.Remove(value);
      }
    }

    public event EventHandler<MessageEventArgs> MessageDelivered
    {
      add
      {
        messageDelivered.Add(value);
      }
      remove
      {
        messageDelivered.Remove(value);
      }
    }

    public event EventHandler<MessageEventArgs> MessageUndelivered
    {
      add
      {
        messageUndelivered.Add(value);
      }
      remove
      {
        messageUndelivered.Remove(value);
      }
    }

    public event EventHandler<MessageEventArgs> MessageSent
    {
      add
      {
        messageSent.Add(value);
      }
      remove
      {
        messageSent.Remove(value);
      }
    }
    #endregion

    /// <summary>
    /// Both maps are keyed by ExtensionID. Lookups nevertheless scan the values for a matching
    /// ExtensionID.
    /// </summary>
    private Dictionary<string, IMessageSender> messageSenders;
    private Dictionary<string, IMessageSource> messageSources;
    private IMessageRoutingProvider routingProvider;
    private IExtensionContainer extensionContainer;
    private ILocationHelper locationHelper;
    private ILicenseManager licenseManager;
    private IExtensionProviderManager extensionProviderManager;
    private IMessageTemplateService messageTemplateService;
    private ILog logger;
    private MessageDao messageDao;
    private System.Timers.Timer slotTimer;
    /// <summary>
    /// Slot budget of the current tick. It is fractional so that rates below one message per second
    /// can build up over several ticks.
    /// </summary>
    private double slots;
    /// <summary>
    /// Guards the handler dictionaries, MessagesPerSecond and the slot budget. It is taken by
    /// registration, rate changes and the timer callback.
    /// </summary>
    private object slotLock;
    /// <summary>
    /// Counts prepared messages while the licence is not activated.
    /// </summary>
    private int trialMessageCounter;
    /// <summary>
    /// Set to 1 while ShareSlots runs (0 otherwise), so overlapping timer callbacks return at once.
    /// </summary>
    private int sharing;

    /// <summary>
    /// Global rate. It is also the default rate for a handler whose config gives no
    /// MessagesPerMinute. It starts at 0, so no slots are shared until a rate is set.
    /// </summary>
    public double MessagesPerSecond { private set; get; }

    /// <summary>
    /// Resolves its collaborators from the ServiceLocator and resets message states left in
    /// "sending" in the database. It starts the timer last, so ShareSlots can run as soon as
    /// construction returns.
    /// </summary>
    public MessageQueueManager()
    {
      this.messageNotSent = new FastSmartWeakEvent<EventHandler<MessageEventArgs>>();
      this.messageQueued = new FastSmartWeakEvent<EventHandler<MessageEventArgs>>();
      this.messageSending = new FastSmartWeakEvent<EventHandler<MessageEventArgs>>();
      this.incomingMessage = new FastSmartWeakEvent<EventHandler<MessageEventArgs>>();
      this.messageDelivered = new FastSmartWeakEvent<EventHandler<MessageEventArgs>>();
      this.messageSent = new FastSmartWeakEvent<EventHandler<MessageEventArgs>>();
      this.messageUndelivered = new FastSmartWeakEvent<EventHandler<MessageEventArgs>>();

      messageSenders = new Dictionary<string, IMessageSender>();
      messageSources = new Dictionary<string, IMessageSource>();

      // Routing without an explicit destination always goes through this provider.
      routingProvider = new PhoneSystemMessageRoutingProvider();
      licenseManager = ServiceLocator.GetService<ILicenseManager>();
      extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
      locationHelper = ServiceLocator.GetService<ILocationHelper>();
      extensionProviderManager = ServiceLocator.GetService<IExtensionProviderManager>();
      messageTemplateService = ServiceLocator.GetService<IMessageTemplateService>();
      logger = LogManager.GetLogger("ZenvoNo.MessageManager");
      messageDao = new MessageDao();

      MessagesPerSecond = 0;
      slotLock = new object();
      slots = 0;
      trialMessageCounter = 0;

      sharing = 0;

      // If PBX were closed ungracefully last time, so we have to reset message queue states in our DB.
      messageDao.ResetSendingMessageStates();
      
      // System.Timers.Timer raises Elapsed on pool threads. Callbacks can therefore overlap, which
      // is why ShareSlots checks the sharing flag.
      slotTimer = new System.Timers.Timer(SlotTimerInterval);
      slotTimer.Elapsed += ShareSlots;
      slotTimer.Start();

      logger.DebugFormat("Message queue manager has been started.");
    }

    /// <summary>
    /// Updates the rate of the source and the sender whose ExtensionID equals handler, if either is
    /// registered. It does this without taking slotLock and does not change the global
    /// MessagesPerSecond.
    /// </summary>
    public void SetMessagesPerMinuteOfHandler(String handler, int mpm)
    {
      // Converts to per second through Round. For example, 120 per minute gives 2 + 0.001 = 2.001,
      // and 0 gives 0.001.
      double msgPerSecond = Round(mpm/60.0);

      var source = messageSources.FirstOrDefault(s => s.Value.ExtensionID == handler);
      if (source.Value != null)
      {
        source.Value.SetMessagePerSecond(msgPerSecond);
      }

      var sender = messageSenders.FirstOrDefault(s => s.Value.ExtensionID == handler);
      if (sender.Value != null)
      {
        sender.Value.SetMessagePerSecond(msgPerSecond);
      }
    }

    /// <summary>
    /// Returns the result of whichever path runs. A known source registers the message and marks it
    /// Queued. A source that is not yet registered is registered first. Otherwise the message is
    /// routed and given straight to a sender or to the destination extension.
    /// </summary>
    public EnqueueResult EnqueueMessage(Message message, String destination = null)
    {
      ILogEx.LogWithCode(logger, PBXLogCodes.MessageQueueManager_EnqueueMessage, message.Source.ExtensionID, message.Sender, message.Recipient);

      // The message's own source extension decides the path: a registered source means
      // store-and-forward through the timer.
      var source = GetMessageSource(message.Source);
      if (source == null)
      {
        // A source extension that implements IMessageSource but has not been registered yet is
        // registered here with the current rate, and the lookup is repeated.
        if (message.Source is IMessageSource)
        {
          // If message source is not found, it may have not been registered yet
          RegisterMessageHandler(message.Source as IMessageQueueHandler);
          source = GetMessageSource(message.Source);
        }
        else
        {
          MessageDestination dest;
          // An explicit destination skips the routing provider. On return, dest may be null even
          // when destExt is null, and the two together select the result below.
          var destExt = RouteMessage(message, out dest, destination); // Determine destination extension and prepare message content
          if (destExt != null)
          {
            var preparedMsg = PrepareMessage(message, dest, destExt);

            
            // As a sender, the destination may also need lazy registration before it can take the
            // message.
            var sender = GetMessageSender(destExt);
            if (sender == null)
            {
              if (destExt is IMessageSender)
              {
                // If destination message sender not found, it may have not registered yet
                RegisterMessageHandler(destExt as IMessageQueueHandler);
                sender = GetMessageSender(destExt);
              }
            }

            // With no sender, the message is delivered synchronously and reported as Accepted,
            // without a Sending event or a database save.
            if (sender == null)
            {
              // Fallback to local delivery: Call system extension "to" to destination
              destExt.OnMessageReceived(preparedMsg);
              return new EnqueueResult(preparedMsg.ID, ResultStatus.Accepted) { Destination = dest };
            }

            // Direct sends bypass the slot budget: the sender's EnqueueMessage is called
            // immediately.
            var result = sender.EnqueueMessage(preparedMsg);
            result.Destination = dest;

            if (result.Status != ResultStatus.Accepted)
            {
              logger.WarnFormat("Message sender {0} has not accepted message. Status: {1}.", sender.ExtensionID, result.Status);
              return result;
            }

            // NotQueued tells subscribers that this message skipped the source queue.
            // OnMessageSending also saves the Sending status with attachments and destination.
            OnMessageSending(new MessageEventArgs(preparedMsg, DeliveryStatus.Sending, null, dest.ExtensionID) { NotQueued = true });
            return result;
          }

          // Confirm queuing only we found a source extension, but no destination for messages
          if (dest == null)
          {
            // No destination at all, for example an unknown explicit destination, gives
            // NotAllowed. If a destination was found but no extension, such as when the hop limit
            // is reached, the code falls through and returns ExtensionNotFound below.
            return new EnqueueResult(message.ID, ResultStatus.NotAllowed);
          }
        }
      }

      if (source == null)
      {
        return new EnqueueResult(message.ID, ResultStatus.ExtensionNotFound);
      }

      // The source decides whether it accepts the message, for example against the queue size set
      // at registration. Only an accepted message is saved as Queued.
      var registerResult = source.TryRegisterMessage(message);

      if (registerResult.Status != ResultStatus.Accepted)
      {
        return registerResult;
      }
      // The caller's destination, if any, is saved with the Queued status. GetMessagesFromSources
      // later routes to it instead of asking the routing provider.
      OnMessageQueued(new MessageEventArgs(message, DeliveryStatus.Queued, null, destination));
      return registerResult;
    }

    /// <summary>
    /// Runs under slotLock. Monitor locks are reentrant, so this can be called from
    /// GetMessagesFromSources, which already holds the lock on the timer thread.
    /// </summary>
    public void RegisterMessageHandler(IMessageQueueHandler handler)
    {
      lock (slotLock)
      {
        double messagesPerSecond = MessagesPerSecond;
        // A non-zero MessagesPerMinute in the extension's config overrides the global rate. For
        // example, 30 per minute gives Round(0.5) = 0.501.
        IMessageHandlerConfig config = extensionProviderManager.GetConfig(handler.ExtensionID) as IMessageHandlerConfig;
        if (config != null && config.MessagesPerMinute != 0)
        {
          messagesPerSecond = Round((double)config.MessagesPerMinute / 60);
        }

        // A handler that implements both interfaces is registered only as a source, because the
        // sender branch is in the else.
        var handlerAsSource = handler as IMessageSource;
        if (handlerAsSource != null)
        {
          // A handler whose ExtensionID is already registered is left as it is, so its events are
          // not subscribed twice.
          if (messageSources.Any(source => source.Value.ExtensionID == handlerAsSource.ExtensionID))
          {
            return;
          }

          handlerAsSource.SetMaxQueueSize(MaxQueueSize);
          handlerAsSource.SetMessagePerSecond(messagesPerSecond);

          // The lambdas forward the handler's events into the On* methods, which save the status
          // before raising the manager's event.
          handlerAsSource.MessageNotSent += (sender, args) => OnMessageNotSent(args);
          handlerAsSource.MessageSent += (sender, args) => OnMessageSent(args);
          

          logger.DebugFormat("Registering message handler {0}.", handlerAsSource.ExtensionID);
          messageSources.Add(handlerAsSource.ExtensionID, handlerAsSource);
        }
        else
        {
          // Senders forward five events, including IncomingMessage, which is routed again by
          // OnIncomingMessage.
          var handlerAsSender = handler as IMessageSender;
          if (handlerAsSender != null)
          {
            if (messageSenders.Any(sender => sender.Value.ExtensionID == handlerAsSender.ExtensionID))
            {
              return;
            }

            handlerAsSender.SetMaxQueueSize(MaxQueueSize);
            handlerAsSender.SetMessagePerSecond(messagesPerSecond);

            handlerAsSender.MessageDelivered += (sender, args) => OnMessageDelivered(args);
            handlerAsSender.MessageUndelivered += (sender, args) => OnMessageUndelivered(args);
            handlerAsSender.MessageNotSent += (sender, args) => OnMessageNotSent(args);
            handlerAsSender.MessageSent += (sender, args) => OnMessageSent(args);
            handlerAsSender.IncomingMessage += (sender, args) => OnIncomingMessage(args);
            

            logger.DebugFormat("Registering message handler {0}.", handlerAsSender.ExtensionID);
            messageSenders.Add(handlerAsSender.ExtensionID, handlerAsSender);
          }
        }
      }
    }

    /// <summary>
    /// Removes by ExtensionID under slotLock. A handler that is both a source and a sender is
    /// removed only from the sources, matching how it was registered.
    /// </summary>
    public void UnregisterMessageHandler(IMessageQueueHandler handler)
    {
      lock (slotLock)
      {
        var handlerAsSource = handler as IMessageSource;
        if (handlerAsSource != null)
        {
          messageSources.Remove(handlerAsSource.ExtensionID);
          return;
        }
        var handlerAsSender = handler as IMessageSender;
        if (handlerAsSender != null)
        {
          messageSenders.Remove(handlerAsSender.ExtensionID);
        }
      }
    }

    /// <summary>
    /// Only messageOwner is used. If it resolves to an extension that is a queue handler, that
    /// handler is registered, and registration is a no-op when it is already known.
    /// </summary>
    public void NotifyMessageMovingAction(String messageOwner, string messageId = null,
        MessageRoutingAction action = MessageRoutingAction.DeliveryStatusChanged, DeliveryStatus status = DeliveryStatus.All)
    {
      var extension = extensionContainer.GetExtension(messageOwner);
      if (extension == null)
      {
        return;
      }

      var handlerExtension = extension as IMessageQueueHandler;
      if (handlerExtension == null)
      {
        return;
      }

      RegisterMessageHandler(handlerExtension);
    }

    /// <summary>
    /// Sets the global rate under slotLock, so the change takes effect on the next timer tick. The
    /// value -1 selects MaxMessagePerSecond.
    /// </summary>
    public void SetMessagesPerSecond(int mps)
    {
      lock (slotLock)
      {
        if (mps == -1)
        {
          MessagesPerSecond = MaxMessagePerSecond;
          logger.DebugFormat("Setting message processing speed to {0}", MaxMessagePerSecond);
        }
        else
        {
          logger.DebugFormat("Setting message processing speed to {0}", mps);
          MessagesPerSecond = mps;
        }
      }
    }

    /// <summary>
    /// Same as SetMessagesPerSecond but per minute. Values other than -1 pass through Round, so
    /// they are never below 0.001.
    /// </summary>
    public void SetMessagesPerMinute(int mpm)
    {
      lock (slotLock)
      {
        if (mpm == -1)
        {
          MessagesPerSecond = MaxMessagePerSecond;
          logger.DebugFormat("Setting message processing speed to {0}", MaxMessagePerSecond);
        }
        else
        {
          // For example, 90 per minute gives Round(1.5) = 1.501, so one slot is shared per tick.
          double mps = Round(mpm/60.0);
          logger.DebugFormat("Setting message processing speed to {0}", mps);
          MessagesPerSecond = mps;
        }
      }
    }

    #region Private methods

    /// <summary>
    /// Returns the destination extension and, through dest, the destination details. Every failure
    /// path returns null, including exceptions, which are logged. Whether dest is set at that point
    /// tells EnqueueMessage which result to return.
    /// </summary>
    private IExtensionBase RouteMessage(Message message, out MessageDestination dest, string destination = null)
    {
      dest = null;
      try
      {
        if (message.Source == null)
        {
          // Systemmessages must have valid source.
          return null;
        }

        // if destination had been already set, return with the found extension
        if (!string.IsNullOrEmpty(destination))
        {
          // An explicit destination is looked up directly. It does not use the hop count, and it
          // copies the message's recipient, content and sender into the new destination.
          var destinationExt = extensionContainer.GetExtension(destination);
          if (destinationExt == null)
          {
            return null;
          }
          dest = new MessageDestination(destinationExt.ExtensionID, message.Recipient)
          {
            Content = message.Content,
            Sender = message.Sender
          };
          return destinationExt;
        }
        
        // Otherwise route the message
        if (routingProvider == null)
        {
          return null;
        }

        // The provider is asked again until a destination resolves to an extension. Each pass
        // spends one hop, so the message's hop count bounds the loop.
        IExtensionBase destExt = null;
        while (destExt == null)
        {
          dest = routingProvider.GetDestination(message);
          if (dest == null)
          {
            ILogEx.LogWithCode(logger, PBXLogCodes.MessageQueueManager_RouteMessage_MessageDestination_NotFound);
            return null;
          }

          // The hop check comes before the extension lookup, so a message whose decrement returns
          // zero or less fails even if its destination exists.
          if (message.DecrementHopCount() <= 0)
          {
            ILogEx.LogWithCode(logger, PBXLogCodes.MessageQueueManager_RouteMessage_MaxHop_Reached);
            return null;
          }

          destExt = extensionContainer.GetExtension(dest.ExtensionID);
        }

        return destExt;
      }
      catch (Exception ex)
      {
        // Only the exception message is logged. dest keeps whatever it was given before the
        // failure.
        logger.ErrorFormat("Error occured while routing message from manager: {0}", ex.Message);
      }

      return null;
    }

    /// <summary>
    /// Builds the copy that is actually sent, with the destination's sender and recipient. System
    /// messages take their content, and for e-mail their subject, from the template service keyed
    /// by the destination extension and the template id.
    /// </summary>
    private Message PrepareMessage(Message message, MessageDestination destination, IExtensionBase destinationExtension)
    {
      var content = destination.Content;
      if (message is SystemMessage)
      {
        // if template is given, set the message content to it
        var sysMessage = message as SystemMessage;
        // The template is resolved per destination extension, so the same system message can read
        // differently at each destination.
        var template = messageTemplateService.GetMessageContent(sysMessage.Template, destinationExtension.ExtensionID, sysMessage.Template.TemplateId);
        // The wrapped inner message is cloned, not the SystemMessage itself, so everything after
        // this works on the inner type.
        message = sysMessage.Message.CloneAndModify(destination.Sender, destination.Recipient, template.TemplateContent);
        content = template.TemplateContent;

        // if email template is given, set the email subject
        var emailMessage = message as EmailMessage;
        if (emailMessage != null)
        {
          emailMessage.Subject = template.TemplateSubject;
        }
      }

      // Unless the licence is activated (in the trial and after it), every sixth prepared message has its content replaced by the trial notice,
      // and the counter then starts again from zero.
      if (licenseManager.LicenseState != LicenseState.Activated)
      {
        // Creating the trial message - when license has not been installed
        Interlocked.Increment(ref trialMessageCounter);

        // Allow 1 message every 6 messages
        if (trialMessageCounter >= 6)
        {
          // Trace: with the counter at 5, the increment makes it 6, it is reset to 0 and the trial
          // text replaces the content. The next five messages then keep their own content.
          Interlocked.Exchange(ref trialMessageCounter, 0);
          return message.CloneAndModify(destination.Sender, destination.Recipient, "Ozeki Phone System XE Trial - www.pbxvendor.example");
        }
      }

      // For a system message, content is the template text. Otherwise it is the routed
      // destination's content.
      return message.CloneAndModify(destination.Sender, destination.Recipient, content);
    }

    /// <summary>
    /// Giving slots from queues to senders and from sources to queues.
    /// </summary>
    private void ShareSlots(object sender, ElapsedEventArgs elapsedEventArgs)
    {
      int currentSlot;

      // Atomically claims the sharing flag. If it was already 1, another tick is still working and
      // this one is skipped.
      if (Interlocked.Exchange(ref sharing, 1) != 0)
      {
        // Already running on another thread
        return;
      }

      try
      {
        lock (slotLock)
        {
          // Refills the global budget and lets every handler refresh its own slots before any
          // sharing happens.
          currentSlot = RecalculateSlots();

          // The check uses the fractional budget. With MessagesPerSecond 0 the budget stays 0 and
          // every tick ends here.
          if (slots < 1)
          {
            Interlocked.Exchange(ref sharing, 0);
            return;
          }

          // Sources and senders each receive the whole currentSlot. The parameter is an int passed
          // by value, so the sources' use does not reduce what the senders get.
          GetMessagesFromSources(currentSlot);
          GiveSlotsToSenders(currentSlot);

          // Only the whole slots are spent. The fraction stays, which matters for rates below one
          // per second, and for example 1.002 leaves 0.002.
          Interlocked.Exchange(ref slots, slots - currentSlot);
        }

      }
      catch (Exception ex)
      {
        logger.ErrorFormat("Error occured while sharing slots: {0}", ex.Message);
      }
      finally
      {
        Interlocked.Exchange(ref sharing, 0);
      }
    }

    /// <summary>
    /// Rates of at least one per second reset the budget each tick, so fractions are dropped. For
    /// example, 1.668 gives 1 slot every tick.
    /// </summary>
    private int RecalculateSlots()
    {
      // Slower rates accumulate instead. At 0.501 per second, the budget is 0.501 after one tick
      // and 1.002 after two, so one slot is shared every second tick.
      if (MessagesPerSecond < 1)
      {
        // Accumulation stops once the budget exceeds sixty ticks' worth. At 0.501 per second that
        // is above 30.06, so the budget tops out just over it.
        if (slots <= MessagesPerSecond * 60)
        {
          Interlocked.Exchange(ref slots, slots + MessagesPerSecond);
        }
      }
      else
      {
        Interlocked.Exchange(ref slots, MessagesPerSecond);
      }

      foreach (var sources in messageSources.Values)
      {
        sources.RecalculateSlots();
      }

      foreach (var sender in messageSenders.Values)
      {
        sender.RecalculateSlots();
      }

      // The cast truncates: 1.002 gives 1 and 0.9 gives 0.
      return (int)slots;
    }

    // You need lock around this function!
    private void GiveSlotsToSenders(int availableSlots)
    {
      // Starts a new message round on each sender. When every sender is marked dequeued, the queue
      // round is reset so all senders become eligible again.
      ResetSenderMessageRound();

      var sender = GetFirstNonDequeuedSender();
      if (sender == null && messageSenders.Count > 0)
      {
        ResetSenderDequeues();
      }

      // Senders are served in dictionary order. The loop moves on only when the current sender
      // reports Dequeued after SlotAvailable, and it stops when no sender is left or the budget is
      // spent.
      while ((sender = GetFirstNonDequeuedSender()) != null && availableSlots > 0)
      {
        // The sender's own slot count caps its share. A sender with less than one slot is passed 0
        // and takes nothing from the budget.
        int slotUsage = (int)sender.Slots;

        if (slotUsage < 1)
        {
          sender.SlotAvailable(0);
          continue;
        }

        // If message sender want to take more message then currently available slot
        if (availableSlots < slotUsage)
        {
          // We give as much slot as we can, but don't exceed with it
          slotUsage = availableSlots;
        }

        // If message sender want to take more message then they actually have
        if (sender.CurrentQueueSize < slotUsage && sender.CurrentQueueSize != 0)
        {
          // Give them only the amount of message they actually have
          slotUsage = sender.CurrentQueueSize;
        }

        // Example: 5 slots available, a sender with 8 slots and 3 queued messages gets 3, leaving
        // 2. With an empty queue it would get all 5.
        sender.SlotAvailable(slotUsage);
        Interlocked.Exchange(ref availableSlots, availableSlots - slotUsage);
      }
    }

    // You need lock around this function!
    private void GetMessagesFromSources(int availableSlots)
    {
      // Mirrors GiveSlotsToSenders, but for each source it reads up to its share of queued
      // messages from the database and routes them itself.
      ResetSourceMessageRound();

      var source = GetFirstNonDequeuedSource();
      if (source == null && messageSources.Count > 0)
      {
        ResetSourceDequeues();
      }

      // Each source's share is its own slot count capped by the budget left. Only messages that
      // were actually handed on are charged against the budget.
      while ((source = GetFirstNonDequeuedSource()) != null && availableSlots > 0)
      {
        int slotUsage = (int)source.Slots;

        if (slotUsage < 1)
        {
          source.UnregisterMessages(0);
          continue;
        }

        // If message sender want to take more message then currently available slot
        if (availableSlots < slotUsage)
        {
          // We give as much slot as we can, but don't exceed with it
          slotUsage = availableSlots;
        }

        // The database, not the source object, supplies the messages. An empty result is reported
        // to the source as zero processed.
        List<MongoDBMessage> messages = messageDao.GetQueuedMessagesFromSource(source, slotUsage);
        if (messages.Count < 1)
        {
          source.UnregisterMessages(0);
          continue;
        }

        // Counts messages handed to a sender or delivered locally. Skipped and rejected messages
        // are not counted, so their slots stay available for the next source.
        int messageProcessed = 0;

        // Sending messages to their destination
        foreach (var m in messages)
        {
          var message = FromMongoDbMessage(m);
          MessageDestination dest;
          // The destination saved at enqueue time is used if present. Otherwise the routing
          // provider chooses one.
          var destExt = RouteMessage(message, out dest, m.Destination); // Determine destination extension and prepare message content
          if (destExt == null)
          {
            ILogEx.LogWithCode(logger, PBXLogCodes.MessageQueueManager_RouteMessage_MessageDestination_NotFound);
            // The NotSent report is built as a SubmitMessage carrying the original ID as the
            // callback id, so the stored record is found and marked NotSent.
            OnMessageNotSent(new MessageEventArgs(
                new SubmitMessage(message.ID, message.Source, message.ID, message.Source.ExtensionID, false),
                DeliveryStatus.NotSent, message.ID));
            continue;
          }

          // The sender is looked up, and registered lazily if needed, exactly as in
          // EnqueueMessage.
          var sender = GetMessageSender(destExt);
          if (sender == null)
          {
            if (destExt is IMessageSender)
            {
              // If destination message sender not found, it may have not registered yet
              RegisterMessageHandler(destExt as IMessageQueueHandler);

              sender = GetMessageSender(destExt);
            }
          }

          if (sender == null)
          {
            // As in EnqueueMessage, the destination extension receives the message directly
            destExt.OnMessageReceived(PrepareMessage(message, dest, destExt));
            OnMessageSent(new MessageEventArgs(
                new SubmitMessage(message.ID, message.Source, message.ID, message.Source.ExtensionID, true),
                DeliveryStatus.Sent, message.ID));
            Interlocked.Increment(ref messageProcessed);
          }
          else
          {
            // A disconnected sender is skipped without saving anything, so the message is not
            // counted and is left as it is in the database.
            if (!sender.IsConnected())
            {
              continue;
            }

            var preparedMsg = PrepareMessage(message, dest, sender);
            var result = sender.EnqueueMessage(preparedMsg);

            if (result.Status != ResultStatus.Accepted)
            {
              logger.WarnFormat("Message sender {0} has not accepted message. Status: {1}.", sender.ExtensionID, result.Status);
              // A rejected message is saved again with one hop less and a new date, keeping its
              // status.
              UpdateMessage(preparedMsg);
              continue;
            }

            OnMessageSending(new MessageEventArgs(preparedMsg, DeliveryStatus.Sending, null, dest.ExtensionID));
            Interlocked.Increment(ref messageProcessed);
          }
        }
        // Tells the source how many of its messages left the queue this round.
        source.UnregisterMessages(messageProcessed);
        // Reduces the budget by the messages processed, not by those fetched.
        Interlocked.Exchange(ref availableSlots, availableSlots - messageProcessed);
      }
    }

    /// <summary>
    /// Returns the first source or sender not yet marked dequeued in dictionary order, or null when
    /// all are dequeued or none are registered.
    /// </summary>
    private IMessageSource GetFirstNonDequeuedSource()
    {
      return messageSources.FirstOrDefault(s => !s.Value.Dequeued).Value;
    }
    private IMessageSender GetFirstNonDequeuedSender()
    {
      return messageSenders.FirstOrDefault(s => !s.Value.Dequeued).Value;
    }

    /// <summary>
    /// Finds the registered sender or source by the extension's ExtensionID. A null extension gives
    /// null.
    /// </summary>
    private IMessageSender GetMessageSender(IExtensionBase ext)
    {
      if (ext == null)
        return null;

      var msgSender = messageSenders.FirstOrDefault(s => s.Value.ExtensionID == ext.ExtensionID);
      return msgSender.Value;
    }

    private IMessageSource GetMessageSource(IExtensionBase ext)
    {
      if (ext == null)
        return null;

      var msgSource = messageSources.FirstOrDefault(s => s.Value.ExtensionID == ext.ExtensionID);
      return msgSource.Value;
    }

    /// <summary>
    /// A message round is reset at the start of every sharing pass. Queue rounds are reset only
    /// once every handler has been dequeued.
    /// </summary>
    private void ResetSenderMessageRound()
    {
      foreach (var sender in messageSenders.Values)
      {
        sender.MessageRoundReset();
      }
    }

    private void ResetSourceMessageRound()
    {
      foreach (var source in messageSources.Values)
      {
        source.MessageRoundReset();
      }
    }

    private void ResetSourceDequeues()
    {
      foreach (var source in messageSources.Values)
      {
        source.QueueRoundReset();
      }
    }
    private void ResetSenderDequeues()
    {
      foreach (var sender in messageSenders.Values)
      {
        sender.QueueRoundReset();
      }
    }

    /// <summary>
    /// Used when a sender rejects a message. It falls back to a new record built from the message
    /// if the ID is not in the database.
    /// </summary>
    private void UpdateMessage(Message message)
    {
      // The prepared clone is passed in, so the lookup uses that message's ID.
      var mongo = messageDao.GetMessageById(message.ID) ?? MongoDBMessage.FromMessage(message);

      mongo.DecreaseHopCount();
      mongo.SetDate(DateTime.Now);

      // Because the message is stays in pending state, we should not increment the retry count.
      // The only disadvantage of this, that will try to send the message until MaxTryLimit will not reached.
      messageDao.Save(mongo);
    }

    /// <summary>
    /// Loads the stored record, or builds one from the message, then applies the given fields and
    /// saves it. Empty destination or callback id values leave the stored ones unchanged.
    /// </summary>
    private void SetStatusAndSaveMessage(Message message, DeliveryStatus status, string callbackId = null, bool setAttachments = false, string destination = null)
    {
      var mongo = messageDao.GetMessageById(message.ID) ?? MongoDBMessage.FromMessage(message);

      if (setAttachments)
      {
        SetAttachments(message as EmailMessage, mongo);
      }

      if (!string.IsNullOrEmpty(destination))
      {
        mongo.SetDestination(destination);
      }

      // The status is always written, after the attachments and destination.
      mongo.SetDeliveryStatus(status);

      if (!string.IsNullOrEmpty(callbackId))
      {
        mongo.SetCallbackId(callbackId);
      }

      messageDao.Save(mongo);
    }

    /// <summary>
    /// Updated the delivery status of the given message and sent it to the source if needed
    /// </summary>
    /// <param name="message">The message to update</param>
    /// <param name="status">The `DeliveryStatus` to set</param>
    /// <param name="callbackId">The callbackId of the message			</param>
    /// <param name="deliveryreport">Send delivery report or just save the new delivery status into database.</param>
    /// <returns>The destination of the message</returns>
    private string SetStatusAndSendReport(Message message, DeliveryStatus status, string callbackId = null, bool deliveryreport = true)
    {
      // Any exception is swallowed and gives null, so the calling On* method then raises its event
      // with a null destination.
      try
      {
        if (callbackId == null)
        {
          callbackId = message.ID;
        }

        // The callback id defaults to the message ID and is the lookup key. A sender's report can
        // therefore update the record of the message it was given.
        var mongo = messageDao.GetMessageById(callbackId) ?? MongoDBMessage.FromMessage(message);
        if (mongo == null)
        {
          return null;
        }

        mongo.SetDeliveryStatus(status);
        if (!string.IsNullOrEmpty(callbackId))
        {
          mongo.SetCallbackId(callbackId);
        }
        messageDao.Save(mongo);

        // After saving, the report message is also delivered locally to the recipient's extension,
        // unless that extension is the system extension or the message type is "Message".
        var destExt = extensionContainer.GetExtension(message.Recipient);
        if (destExt != null && destExt.ExtensionID != SystemExtension.Instance.ExtensionID && message.MessageType != "Message")
        { // fallback to local delivery: call system extension "to" to destination
            destExt.OnMessageReceived(message);
        }

        // Returns the destination stored earlier, which the On* callers copy into the event args
        // before raising.
        return mongo.Destination;
      }
      catch (Exception)
      {
      }

      return null;
    }

    /// <summary>
    /// Saves the Sending status together with attachment paths and the destination, then raises
    /// MessageSending.
    /// </summary>
    protected void OnMessageSending(MessageEventArgs e)
    {
      ILogEx.LogWithCode(logger, PBXLogCodes.MessageQueueManager_OnMessageSending, e.Destination);
      SetStatusAndSaveMessage(e.Message, e.Status, null, true, e.Destination);
      messageSending.Raise(this, e);
    }

    /// <summary>
    /// The four report handlers differ only in which event they raise. Each saves the status
    /// through SetStatusAndSendReport and overwrites e.Destination with the stored one.
    /// </summary>
    protected void OnMessageNotSent(MessageEventArgs e)
    {
      e.Destination = SetStatusAndSendReport(e.Message, e.Status, e.CallbackId, false);
      messageNotSent.Raise(this, e);
    }
    protected void OnMessageUndelivered(MessageEventArgs e)
    {
      e.Destination = SetStatusAndSendReport(e.Message, e.Status, e.CallbackId);
      messageUndelivered.Raise(this, e);
    }
    protected void OnMessageDelivered(MessageEventArgs e)
    {
      e.Destination = SetStatusAndSendReport(e.Message, e.Status, e.CallbackId);
      messageDelivered.Raise(this, e);
    }
    protected void OnMessageSent(MessageEventArgs e)
    {
      e.Destination = SetStatusAndSendReport(e.Message, e.Status, e.CallbackId, false);
      messageSent.Raise(this, e);
    }

    /// <summary>
    /// Saves the Queued status with the caller's destination without attachments, then raises
    /// MessageQueued.
    /// </summary>
    protected void OnMessageQueued(MessageEventArgs e)
    {
      SetStatusAndSaveMessage(e.Message, e.Status, e.CallbackId, false, e.Destination);
      messageQueued.Raise(this, e);
    }

    /// <summary>
    /// Handles a message arriving through a sender. It is routed like a new message, saved as
    /// Delivered and then passed to the destination. IncomingMessage is raised whether or not
    /// routing succeeds.
    /// </summary>
    private void OnIncomingMessage(MessageEventArgs e)
    {
      MessageDestination dest;
      // No explicit destination is passed, so the routing provider always decides.
      var destExt = RouteMessage(e.Message, out dest); // Determine destination extension and prepare message content
      if (destExt != null)
      {
        // message has several destinations, this will be the first one
        SetStatusAndSaveMessage(e.Message, DeliveryStatus.Delivered, e.CallbackId, false, e.Destination ?? dest.ExtensionID);
        // The record is saved as Delivered before the prepared copy is built. The destination
        // comes from the event if set, otherwise from routing.
        var preparedMsg = PrepareMessage(e.Message, dest, destExt);

        // A destination that is a source takes the message into its incoming path. Any other
        // extension receives it directly.
        var source = GetMessageSource(destExt);
        if (source == null)
        {
          if (destExt is IMessageSource)
          {
            // If destination message source not found, it may have not registered yet
            RegisterMessageHandler(destExt as IMessageQueueHandler);
            source = GetMessageSource(destExt);
          }
        }

        if (source != null)
        {
          source.IncomingMessage(preparedMsg);
        }
        else
        {
          destExt.OnMessageReceived(preparedMsg);
        }
      }
      else
      {
        ILogEx.LogWithCode(logger, PBXLogCodes.MessageQueueManager_RouteMessage_MessageDestination_NotFound);
        OnMessageNotSent(e);
      }

      // Subscribers see the event after status handling. On a routing failure, the args also carry
      // the destination set by OnMessageNotSent.
      incomingMessage.Raise(this, e);
    }

    /// <summary>
    /// Rounds to three decimals, away from zero, then adds 0.001, so the result is never 0. For
    /// example, 100/60 = 1.6666... becomes 1.667 and then 1.668.
    /// </summary>
    private double Round(double d)
    {
      return Math.Round(d, 3, MidpointRounding.AwayFromZero) + 0.001;
    }

    /// <summary>
    /// Rebuilds a runtime message from a stored record. The owner is resolved to its extension, the
    /// stored type picks the class, and any type other than "Email" or "SMS" becomes plain text.
    /// </summary>
    private Message FromMongoDbMessage(MongoDBMessage message)
    {
      var ext = extensionContainer.GetExtension(message.Owner);
      if (message.MessageType == "Email")
      {
        // E-mail and SMS messages rebuilt from the database always start with a hop count of 10,
        // while text messages keep the hop count they had when stored.
        return new EmailMessage(message.MessageId, ext, message.From, message.To, message.MessageText, message.Subject, 10, false){ MessageType = message.MessageType };
      }

      // SMS records are rebuilt from ID, owner, sender, recipient and text only. Neither the hop
      // count nor MessageType is passed here.
      if (message.MessageType == "SMS")
      {
        return new VeltaBex.Message.SMS.SmsMessage(message.MessageId, ext, message.From, message.To, message.MessageText);
      }

      return new Message(message.MessageId, ext, message.From, message.To, message.MessageText, "text/plain", message.HopCount) { MessageType = message.MessageType };
    }

    /// <summary>
    /// Only file names are stored, placed under the Attachments content directory with the message id
    /// in front, the name the message history gives its copy. A failure on one
    /// attachment is logged and does not stop the rest.
    /// </summary>
    private void SetAttachments(EmailMessage message, MongoDBMessage mongoMessage)
    {
      // Any exception outside the per-attachment loop is logged, and the method returns normally.
      try
      {
        // Non-email messages reach here as null through the cast in SetStatusAndSaveMessage and
        // add no attachments.
        if (message == null)
        {
          return;
        }
        var attachmentDirectory = Path.Combine(locationHelper.GetContentDirectoryLocation(), "Attachments");
        logger.DebugFormat("Saving attachment to {0}", attachmentDirectory);
        for (int i = 0; i < message.AttachmentsWithFilePaths.Count; i++)
        {
          try
          {
            if (message.AttachmentsWithFilePaths[i] != null)
            {
              // GetFileName drops any directory part of the name. For example, ID m1 with
              // attachment name dir/a.pdf gives Attachments/m1_a.pdf under the content directory.
              var path = Path.Combine(attachmentDirectory, message.ID + "_" + Path.GetFileName(message.AttachmentsWithFilePaths[i].Attachment.Name));
              mongoMessage.Attachments.Add(path);
            }
          }
          catch (Exception ex)
          {

            // Only this attachment is lost. The loop continues with the next index.
            logger.ErrorFormat("An error occured while saving an attachment to {0}: {1}", attachmentDirectory, ex.Message);
          }
        }
      }
      catch (Exception ex)
      {
        logger.ErrorFormat("An error occured while saving an attachment: {0}", ex.Message);
      }
    }

    #endregion
  }
}
