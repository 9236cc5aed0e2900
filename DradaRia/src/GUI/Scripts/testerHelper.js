// The HTTP API tester (HttpTester/Index): the chosen command's help and parameter form, the example
// GartaTor responses of the Call command, and the request sent to HttpTester/HttpRequest, whose answer
// is shown under the forms. The tester is drawn inside the HTTP API details page and on its own, without
// the layout's jQuery, so it works on the page's elements directly.
function changeParams() {
    var command = document.getElementById('commandNames').value;
    var sections = document.querySelectorAll('#tabDiv .apiHelp, #tabDiv .apiCommandParams');
    for (var i = 0; i < sections.length; i++) {
        sections[i].style.display = sections[i].id == 'help' + command || sections[i].id == command + 'CommandForm' ? 'block' : 'none';
    }
    // The categories' "--- ... ---" entries name no command.
    document.getElementById('tabDiv').style.display = command.indexOf('---') == 0 ? 'none' : 'block';
    document.getElementById('response').innerHTML = '';
}

function setExample() {
    var example = document.getElementById(document.getElementById('GartatorExamples').value);
    document.getElementById('paramResponseXml').value = example.value.trim();
}

function SendRequest() {
    var form = document.getElementById(document.getElementById('commandNames').value + 'CommandForm');
    var response = document.getElementById('response');
    response.innerHTML = 'Sending request...';
    fetch('/HttpTester/HttpRequest', { method: 'POST', credentials: 'same-origin', body: new URLSearchParams(new FormData(form)) })
        .then(function (answer) { return answer.text(); })
        .then(function (html) { response.innerHTML = html; });
}

document.addEventListener('DOMContentLoaded', function () {
    if (window.jQuery && jQuery.fn.tabs) {
        jQuery('#tabDiv').tabs();
    }
    if (document.getElementById('GartatorExamples')) {
        setExample();
    }
    changeParams();
});
