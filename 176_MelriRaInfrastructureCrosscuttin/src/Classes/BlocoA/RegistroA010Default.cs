/*
 * Models an A010 record, which carries a CNPJ and owns a list of A100 children that feed into its
 * count. CNPJ validation happens when the property is read, as Layout does. Problems are reported
 * through the inherited Erros list rather than by throwing.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoA
{
    public class RegistroA010Default : Registro, IRegistroA010
    {
        public RegistroA010Default()
        {
            RegistroA100 = new List<IRegistroA100>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "A010"; }
        }

        private string _cnpj;

        public virtual string CNPJ
        {
            get
            {
                // A blank or missing CNPJ is returned as an empty string without recording an
                // error.
                if (string.IsNullOrWhiteSpace(_cnpj)) return string.Empty;
                // Each read of an invalid value appends another message, so calling Layout twice
                // records the error twice. The invalid value is still returned and written.
                if (!(ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpj)))
                    base.Erros.Add("Campo CNPJ inválido.");
                
                return _cnpj;
            }
            set { _cnpj = value; }
        }

        public List<IRegistroA100> RegistroA100 { get; set; }

        /// <summary>
        /// Returns an unattached A100; it only reaches the count after it is passed to
        /// AdicionarRegistroA100.
        /// </summary>
        public IRegistroA100 CriarRegistroA100()
        {
            return new RegistroA100Default();
        }

        public void AdicionarRegistroA100(IRegistroA100 registroA100)
        {
            RegistroA100.Add(registroA100);
        }

        public override string Layout()
        {
            return (string.Empty
                + Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true)
                + Formatos.FormatarNumericoEfdContribuicoes(CNPJ, 14, true)
                + Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            get
            {
                // Adds every A100's Contador on top of this record's own count; A001 then sums
                // these totals again to reach the block count. A null list counts as zero.
                return base.Contador + (RegistroA100 == null ? 0 : RegistroA100.Sum(r=> r.Contador));
            }
        }
    }
}
