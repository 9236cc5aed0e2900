// The voicemail form's recording and play behaviour (VoiceMailAdvanced.cshtml): a Custom choice shows its GartaTor
// script box, a Default choice hides it.
$(function () {
    $('input[name=RecordBehaviour]').change(function () { $('#recordingBehaviourCustom').toggleClass('hidden', this.value != 'Custom'); });
    $('input[name=PlayBehaviour]').change(function () { $('#playBehaviourCustom').toggleClass('hidden', this.value != 'Custom'); });
});
