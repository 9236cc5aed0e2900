namespace onvif10_receiver {
    using System;
    using System.ComponentModel;
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)] public partial class ConfigureReceiverRequest { }
    [MessageContract(IsWrapped=false)] public partial class ConfigureReceiverResponse { }
    public partial class ConfigureReceiverCompletedEventArgs : AsyncCompletedEventArgs { public ConfigureReceiverCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class CreateReceiverRequest { }
    [MessageContract(IsWrapped=false)] public partial class CreateReceiverResponse { }
    public partial class CreateReceiverCompletedEventArgs : AsyncCompletedEventArgs { public CreateReceiverCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class DeleteReceiverRequest { }
    [MessageContract(IsWrapped=false)] public partial class DeleteReceiverResponse { }
    public partial class DeleteReceiverCompletedEventArgs : AsyncCompletedEventArgs { public DeleteReceiverCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetReceiverRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetReceiverResponse { }
    public partial class GetReceiverCompletedEventArgs : AsyncCompletedEventArgs { public GetReceiverCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetReceiverStateRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetReceiverStateResponse { }
    public partial class GetReceiverStateCompletedEventArgs : AsyncCompletedEventArgs { public GetReceiverStateCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetReceiversRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetReceiversResponse { }
    public partial class GetReceiversCompletedEventArgs : AsyncCompletedEventArgs { public GetReceiversCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetServiceCapabilitiesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetServiceCapabilitiesResponse { }
    public partial class GetServiceCapabilitiesCompletedEventArgs : AsyncCompletedEventArgs { public GetServiceCapabilitiesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetReceiverModeRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetReceiverModeResponse { }
    public partial class SetReceiverModeCompletedEventArgs : AsyncCompletedEventArgs { public SetReceiverModeCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
}
