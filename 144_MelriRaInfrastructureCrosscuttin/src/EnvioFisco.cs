/*
 * Generic base for a fiscal submission whose XML body is the class T. It turns XML text into T,
 * stores a zipped copy of a file to send, and works out the folder layout under the application's
 * base directory. Compactar must run before ToZip or ParametrosEnvio are read, because ToZip only
 * returns the stored byte array, which is null until then. Working folders sit under
 * Fiscal/<Diretorio>, with Pendente, Transmitido, Enviado and Erros subfolders, and are mirrored
 * under Dados/<DiretorioBackup>.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    public abstract class EnvioFisco<T> : EnvioFiscoBase where T : class
    {
        public abstract void SetarNumeroCredenciamento(long numeroCredenciamento);

        [XmlIgnore]
        public abstract string Diretorio { get; }

        [XmlIgnore]
        public abstract string DiretorioBackup { get; }

        [XmlIgnore]
        public abstract string DiretorioRecibo { get; }

        [XmlIgnore]
        public abstract string DiretorioReciboBackup { get; }

        [XmlIgnore]
        public override string MetodoEnviar => "TransmitirArquivo";

        [XmlIgnore]
        public abstract string MensagemTransmissao { get; }

        [XmlIgnore]
        public abstract string MensagemComando { get; }

        [XmlIgnore]
        public object[] ParametrosValidacao => new object[]
        { ToText() };

        [XmlIgnore]
        public override object[] ParametrosEnvio => new object[]
        { ToZip() };

        /// <summary>
        /// Assigned only by Compactar; shared by ToZip and ParametrosEnvio.
        /// </summary>
        private byte[] ZipEnviar;

        public T ToClass(string xml)
        {
            // The "as T" cast gives null instead of throwing when the helper's result is not a T.
            return HelperXml.StringXmlToObject(xml, typeof(T)) as T;
        }

        public byte[] ToZip()
        {
            return ZipEnviar;
        }

        public void Compactar(string caminho)
        {
            // Each call replaces the previously stored payload, so the last compressed path is the
            // one sent.
            ZipEnviar = HelperCompressao.ZipFile(caminho);
        }

        [XmlIgnore]
        public string CaminhoPendentes => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal", this.Diretorio, "Pendente");

        [XmlIgnore]
        public string CaminhoTransmitidos => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal", this.Diretorio, "Transmitido");

        [XmlIgnore]
        public string CaminhoBackup => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dados", this.DiretorioBackup);

        [XmlIgnore]
        public string CaminhoPendentesBackup => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dados", this.DiretorioBackup, "Pendente");

        [XmlIgnore]
        public string CaminhoRecibos => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal", this.DiretorioRecibo);

        [XmlIgnore]
        public string CaminhoTransmitidosBackup => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dados", this.DiretorioBackup, "Transmitido");

        [XmlIgnore]
        public string CaminhoRecibosBackup => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dados", this.DiretorioReciboBackup);

        [XmlIgnore]
        public string CaminhoEnviados => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal", this.Diretorio, "Enviado");

        [XmlIgnore]
        public string CaminhoEnviadosBackup => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dados", this.DiretorioBackup, "Enviado");

        [XmlIgnore]
        public string CaminhoErros => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal", this.Diretorio, "Erros");

        [XmlIgnore]
        public string CaminhoErrosBackup => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dados", this.DiretorioBackup, "Erros");
    }
}
