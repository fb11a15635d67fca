/*
 * Master variant described as "Master IDcode" and stored as XmlIDcode; both constructors only
 * reuse Master's setup, which loads slaves when given a configuration.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MelriRa.Other.PostoService.Infraestrutura.Types
{
    public class IDcode : Master
    {
        public IDcode(ConfiguracaoPosto configuracaoPosto) : base(configuracaoPosto)
        {
        }

        public IDcode()
        {
        }

        public override Type TipoXml => typeof(XmlIDcode);
        public override string Descricao => "Master IDcode";
    }
}
