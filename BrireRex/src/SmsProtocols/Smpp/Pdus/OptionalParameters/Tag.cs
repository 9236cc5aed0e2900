/*
 * SMPP optional-parameter (TLV) tag codes, backed by ushort because a tag takes two octets in an
 * SMPP PDU. Literals are written with five hex digits, yet each fits in sixteen bits; the largest,
 * TLV_its_session_info, is 0x1383 or 4995. Members are grouped by their high octet, so a new tag
 * belongs in the block that matches its value.
 */
namespace BrireRex.SmsProtocols.Smpp.Pdus.OptionalParameters
{
    public enum Tag : ushort
    {
        /// <summary>
        /// 0x00xx block: address sub-units, network and bearer types, payload type and receipted
        /// message id.
        /// </summary>
        TLV_dest_addr_subunit = 0x00005,
        TLV_dest_network_type = 0x00006,
        TLV_dest_bearer_type = 0x00007,
        TLV_dest_telematics_id = 0x00008,
        TLV_source_addr_subunit = 0x0000D,
        TLV_source_network_type = 0x0000E,
        TLV_source_bearer_type = 0x0000F,
        TLV_source_telematics_id = 0x00010,
        TLV_qos_time_to_live = 0x00017,
        TLV_payload_type = 0x00019,
        TLV_additional_status_info_text = 0x0001D,
        TLV_receipted_message_id = 0x0001E,
        TLV_ms_msg_wait_facilities = 0x00030,
        /// <summary>
        /// 0x02xx block, including the sar_* fields that number the segments of a multipart
        /// message.
        /// </summary>
        TLV_privacy_indicator = 0x00201,
        TLV_source_subaddress = 0x00202,
        TLV_dest_subaddress = 0x00203,
        TLV_user_message_reference = 0x00204,
        TLV_user_response_code = 0x00205,
        TLV_source_port = 0x0020A,
        TLV_dest_port = 0x0020B,
        TLV_sar_msg_ref_num = 0x0020C,
        TLV_language_indicator = 0x0020D,
        TLV_sar_total_segments = 0x0020E,
        TLV_sar_segment_seqnum = 0x0020F,
        TLV_sc_interface_version = 0x00210,
        /// <summary>
        /// 0x03xx block: callback number parameters.
        /// </summary>
        TLV_callback_num_pres_ind = 0x00302,
        TLV_callback_num_atag = 0x00303,
        TLV_number_of_messages = 0x00304,
        TLV_callback_num = 0x00381,
        /// <summary>
        /// 0x04xx block; message_payload, 0x0424 or 1060, carries a body too long for
        /// short_message.
        /// </summary>
        TLV_dpf_result = 0x00420,
        TLV_set_dpf = 0x00421,
        TLV_ms_availability_status = 0x00422,
        TLV_network_error_code = 0x00423,
        TLV_message_payload = 0x00424,
        TLV_delivery_failure_reason = 0x00425,
        TLV_more_messages_to_send = 0x00426,
        TLV_message_state = 0x00427,
        TLV_congestion_state = 0x00428,
        TLV_ussd_service_op = 0x00501,
        /// <summary>
        /// 0x06xx block: cell broadcast and network routing parameters.
        /// </summary>
        TLV_broadcast_channel_indicator = 0x00600,
        TLV_broadcast_content_type = 0x00601,
        TLV_broadcast_content_type_info = 0x00602,
        TLV_broadcast_message_class = 0x00603,
        TLV_broadcast_rep_num = 0x00604,
        TLV_broadcast_frequency_interval = 0x00605,
        TLV_broadcast_area_identifier = 0x00606,
        TLV_broadcast_error_status = 0x00607,
        TLV_broadcast_area_success = 0x00608,
        TLV_broadcast_end_time = 0x00609,
        TLV_broadcast_service_group = 0x0060A,
        TLV_billing_identification = 0x0060B,
        TLV_source_network_id = 0x0060D,
        TLV_dest_network_id = 0x0060E,
        TLV_source_node_id = 0x0060F,
        TLV_dest_node_id = 0x00610,
        TLV_dest_addr_np_resolution = 0x00611,
        TLV_dest_addr_np_information = 0x00612,
        TLV_dest_addr_np_country = 0x00613,
        /// <summary>
        /// 0x12xx and 0x13xx blocks for display, signal and ITS reply fields.
        /// </summary>
        TLV_display_time = 0x01201,
        TLV_sms_signal = 0x01203,
        TLV_ms_validity = 0x01204,
        TLV_alert_on_message_delivery = 0x0130C,
        TLV_its_reply_type = 0x01380,
        TLV_its_session_info = 0x01383
    }
}
