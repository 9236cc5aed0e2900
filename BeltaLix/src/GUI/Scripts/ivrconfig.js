// The IVR form's GartaTor script (CodeMirror.cshtml): an XML editor in place of its hidden text area, which keeps the
// edited script for the form's post; Ctrl+Space lists the GartaTor commands that GetGartatorInfo names.
$(function () {
    var editor = CodeMirror.fromTextArea(document.getElementById('id_IncomingGartaTor'), { mode: 'xml', lineNumbers: true, extraKeys: { 'Ctrl-Space': 'autocomplete' } });
    editor.on('change', function () { editor.save(); });
    $.post('/GartaTorExtensionConfigGenerator/GetGartatorInfo', function (commands) { editor.setOption('hintOptions', { schemaInfo: commands }); }, 'json');
});
