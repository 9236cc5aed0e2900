/*
 * Drives the TLS certificate config form. It converts between stored TLS certificate configs and
 * the form model, validates the certificate and key files, and returns to the preferences TLS page
 * on both save and cancel. The literal ANY ADDRESS represents a config whose Address is null in
 * the form. GetModelFromConfig decides which addresses a new or existing entry may choose.
 */
using System;
using System.Collections.Generic;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator;
using System.Web.Mvc;
using EltaTor;
using GarmeNia.Util;

namespace ZenvoNo.GUI.TLSCertificates
{
    [ControllerExport(Name = Name)]
    class TLSCertificateConfigGenerator : BaseEntityConfigGeneratorController<global::ZenvoNo.Config.TLS.TLSCertificateConfig, TLSCertificateModel, ITLSCertificateGUIService>
    {
        public const string Name = "TLSCertificateConfigGenerator";
        public override string GetDetailsControllerName
        {
            get { return Name; }
        }

        public override string PostRedirectUrl
        {
            get { return "/PreferencesBar/Index?subMenu=TLSCertificates&isAjaxRequest=true"; }
        }

        public override string CancelRedirectUrl
        {
            get { return PostRedirectUrl; }
        }

        protected override List<ValidationResult> GetAdditionalValidationResults(global::ZenvoNo.Config.TLS.TLSCertificateConfig config, global::ZenvoNo.Config.TLS.TLSCertificateConfig storedConfig, ITLSCertificateGUIService guiService, TLSCertificateModel model)
        {
            // The certificate is built from the two stored file paths. If no certificate results,
            // the form reports an error on CertPath; otherwise no extra results are added.
            var certificate = global::ZenvoNo.TLS.CertificateCreator.CreateCertificate(config.CertificatePath, config.PrivateKeyPath);
            if (certificate == null)
            {
                return new List<ValidationResult>() { new ValidationResult("CertPath", "Invalid certificate") };
            }
            return null;
        }

        protected override global::ZenvoNo.Config.TLS.TLSCertificateConfig GetConfigFromModel(TLSCertificateModel model, global::ZenvoNo.Config.TLS.TLSCertificateConfig storedConfig, FormCollection receivedData)
        {
            var result = base.GetConfigFromModel(model, storedConfig, receivedData);
            // Maps the combo choice back to storage: ANY ADDRESS becomes a null Address.
            if (model.Address == "ANY ADDRESS")
            {
                result.Address = null;
            }
            return result;
        }

        protected override TLSCertificateModel GetModelFromConfig(global::ZenvoNo.Config.TLS.TLSCertificateConfig config, ITLSCertificateGUIService guiService)
        {
            var result = base.GetModelFromConfig(config, guiService);
            if (guiService.Get(config.ID) == null)
            {
                result.Addresss.Add("ANY ADDRESS");
                result.Addresss.AddRange(NetworkHelper.GetAddresses());
                var configs = guiService.GetAllConfig();
                foreach (var conf in configs)
                {
                    if (conf.Address == null)
                    {
                        result.Addresss.Remove("ANY ADDRESS");
                    }
                    result.Addresss.Remove(conf.Address);
                }
            }
            else
            {
                // An existing entry is offered only its own address, so editing cannot move it to
                // another interface.
                if (config.Address == null)
                {
                    result.Addresss.Add("ANY ADDRESS");
                }
                else
                {
                    result.Addresss.Add(config.Address);
                }
            }
            return result;
        }
    }
}
