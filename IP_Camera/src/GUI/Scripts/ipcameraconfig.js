// The CCTV camera form: the motion detection settings show only while motion detection is ticked.
$(function () {
    var motionDetection = $('#MotionDetection');
    var settings = $('#FPSCheck, #PixelIntensity, #MotionHighlight, #TimeProfiles, #GartaTorScript, #GartaTorExecuteFrequency').closest('.field');
    motionDetection.change(function () {
        settings.toggle(motionDetection.is(':checked'));
    }).change();
});
