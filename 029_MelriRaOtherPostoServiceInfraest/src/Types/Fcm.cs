/*
 * Master variant described as "Master Fcm" and stored as XmlFcm; loading slaves from a
 * configuration is done entirely by Master's constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MelriRa.Other.PostoService.Infraestrutura.Types
{
    public class Fcm:Master
    {
        public Fcm(ConfiguracaoPosto configuracaoPosto):base(configuracaoPosto)
        {
            var masterfcmValidar = configuracaoPosto.TipoComunicacao as XmlFcm;
        }

        /// <summary>
        /// Runs Master's default setup only, giving an empty slave list and the commands.
        /// </summary>
        public Fcm()
        {

        }

        public override Type TipoXml
        {
            get { return typeof(XmlFcm); }
        }
        public override string Descricao => "Master Fcm";
    }
   
}
