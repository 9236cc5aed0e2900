// The encryption key form's "Generate" button: the server makes a key pair; its public key goes
// into the form (EncryptedKey) and its private key is offered for download, this one time.
var EncryptionConfigHelper = {
    generateNewKeyPair: function () {
        $.post('/EncryptionKeysFormGenerator/GenerateKeyPair', function (result) {
            $('input[name=EncryptedKey]').val(result.publicKey);
            location.href = '/EncryptionKeysFormGenerator/GetPrivateKey?resultguid=' + encodeURIComponent(result.resultguid);
        }, 'json');
    }
};
