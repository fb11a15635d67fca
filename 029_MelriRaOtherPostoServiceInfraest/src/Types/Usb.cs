/*
 * USB communication option with no settings; it supplies only its description and XmlUsb as its
 * stored type.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MelriRa.Other.PostoService.Infraestrutura.Types
{
    public class Usb : TipoComunicacao
    {
        public override string Descricao => "USB";
        public override Type TipoXml => typeof(XmlUsb)   ;
    }
}
