/*
 * Holds one NCM correlation row (company, internal code, description, previous NCM and current
 * NCM) and renders it as a semicolon-separated line. Callers start from Criar and set fields
 * through the chained Com methods. Each Com method changes the same instance and returns it. Build
 * then copies the values into a separate object.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public partial class CorrelacaoNcm : Registro
    {
        public const string Delimitador = ";";
        private readonly string layout;

        private CorrelacaoNcm()
        {
            // The REG value is the class name, the delimiter and the count of public properties
            // found by reflection. That count includes inherited ones such as REG, so adding or
            // removing a public property changes it.
            layout = string.Concat(this.GetType().Name, Delimitador, this.GetType().GetProperties().Length);
        }

        private CorrelacaoNcm(string empresa, string codigoInterno, string descricao, string ncmAnterior, string ncmAtual) : this()
        {
            Empresa = empresa;
            CodigoInterno = codigoInterno;
            Descricao = descricao;
            NcmAnterior = ncmAnterior;
            NcmAtual = ncmAtual;
        }

        public string Empresa { get; protected set; }

        public string CodigoInterno { get; protected set; }

        public string Descricao { get; protected set; }

        public string NcmAnterior { get; protected set; }

        public string NcmAtual { get; protected set; }

        public static CorrelacaoNcm Criar()
        {
            return new CorrelacaoNcm();
        }

        public CorrelacaoNcm ComEmpresa(string empresa)
        {
            Empresa = empresa;
            return this;
        }

        public CorrelacaoNcm ComCodigoInterno(string codigoInterno)
        {
            CodigoInterno = codigoInterno;
            return this;
        }

        public CorrelacaoNcm ComDescricao(string descricao)
        {
            // A null description stays null and RemoverQuebraDeLinha is not called. This is the
            // only setter here that passes its input through a helper.
            Descricao = descricao?.RemoverQuebraDeLinha();
            return this;
        }

        public CorrelacaoNcm ComNcmAnterior(string ncmAnterior)
        {
            NcmAnterior = ncmAnterior;
            return this;
        }

        public CorrelacaoNcm ComNcmAtual(string ncmAtual)
        {
            NcmAtual = ncmAtual;
            return this;
        }

        public CorrelacaoNcm Build()
        {
            // The copy is independent of the builder, so later Com calls do not touch it. Its
            // setters are protected, so outside code cannot change it afterwards.
            return new CorrelacaoNcm(Empresa, CodigoInterno, Descricao, NcmAnterior, NcmAtual);
        }

        public override string REG => layout;

        public override string Layout()
        {
            // Writes five fields with four delimiters and no trailing one. A null field becomes
            // empty, so setting only company "01" and current NCM "2" gives "01;;;;2".
            return string.Concat(
                Empresa, Delimitador,
                CodigoInterno, Delimitador,
                Descricao, Delimitador,
                NcmAnterior, Delimitador,
                NcmAtual);
        }
    }
}
