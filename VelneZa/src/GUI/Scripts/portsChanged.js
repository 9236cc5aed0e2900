// Run by the webphone line form's OK when the webphone's own web server port changed (the line is saved;
// WebphoneExtensionConfigGeneratorController.GetAdditionalActions): the web server restarts to listen on the new port,
// the user is told the address, and the page goes on to the line's details once the server answers again.
(function () {
    var form = document.getElementById('configForm');
    var details = '/WebphoneDetails/DetailsIndex?id=' + encodeURIComponent(form.querySelector('[name="ID"]').value);
    var scheme = form.querySelector('[name="HTTPSEnabled"]').checked ? 'https' : 'http';
    alert('The webphone is now served at ' + scheme + '://' + location.hostname + ':' + form.querySelector('[name="HTTPServerPort"]').value + '/. The web server restarts.');
    function goOn() { fetch(details).then(function () { location.href = details; }, function () { setTimeout(goOn, 1000); }); }
    fetch('/WebphoneExtensionConfigGenerator/RestartGUIService', { method: 'POST' }).then(goOn, goOn);
})();
