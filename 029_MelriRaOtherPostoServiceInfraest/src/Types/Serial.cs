/*
 * Serial communication option whose Porta list is filled at construction with
 * SerialPort.GetPortNames, so it reflects the ports present on the machine at that moment. The
 * configuration constructor then positions the list on the saved port name when the saved type is
 * XmlSerial. The option is stored as XmlSerial.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO.Ports;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace MelriRa.Other.PostoService.Infraestrutura.Types
{
    public class Serial : TipoComunicacao
    {
        public Serial(ConfiguracaoPosto configuracaoPosto):this()
        {
            var serialValidar = configuracaoPosto.TipoComunicacao as XmlSerial;
            if (serialValidar == null) return;
            Porta.Posicionar(x => x == serialValidar.Porta);
        }

        public Serial()
        {
            Porta = new Lista<string>();
            Porta.Adicionar(SerialPort.GetPortNames());}
        public Lista<string> Porta
        {
            get { return GetProperty(() => Porta); }
            set { SetProperty(() => Porta, value); }
        }

        public override string Descricao => "Serial";
        public override Type TipoXml => typeof(XmlSerial);
    }
}
