/*
 * Represents one establishment, identified by CNPJ, within block D. It owns three child lists
 * (D100, D200 and D500), each with a factory method and an add method. Layout writes only the
 * register code and the CNPJ. Contador rolls up the counts of all three lists, and the parent D001
 * uses that total for its own count and its movement indicator. Reading CNPJ validates the stored
 * value and records any problem in Erros.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoD
{
    public class RegistroD010Default : Registro, IRegistroD010
    {
        private string _cnpj;

        public RegistroD010Default()
        {
            RegistroD100 = new List<IRegistroD100>();
            RegistroD200 = new List<IRegistroD200>();
            RegistroD500 = new List<IRegistroD500>();
        }
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }
        public override string REG
        {
            get { return "D010"; }
        }
        public virtual string CNPJ
        {
            get
            {
                // A blank CNPJ is returned as an empty string without running the validator, so no
                // error is recorded for a missing value.
                if (string.IsNullOrWhiteSpace(this._cnpj))
                    return string.Empty;

                // Validation only records a message. The stored value is still returned and
                // written out, and each read of the property can add the message again.
                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(this._cnpj))
                    Erros.Add("Campo CNPJ inválido.");
                return this._cnpj;
            }
            set
            {
                this._cnpj = value;
            }
        }

        public virtual List<IRegistroD100> RegistroD100 { get; set; }

        public virtual IRegistroD100 CriarRegistroD100()
        {
            return new RegistroD100Default();
        }
        public virtual void AdicionarRegistroD100(IRegistroD100 registroD100)
        {
            RegistroD100.Add(registroD100);
        }

        public virtual List<IRegistroD200> RegistroD200 { get; set; }

        public virtual IRegistroD200 CriarRegistroD200()
        {
            return new RegistroD200Default();
        }
        public virtual void AdicionarRegistroD200(IRegistroD200 registroD200)
        {
            RegistroD200.Add(registroD200);
        }

        public virtual List<IRegistroD500> RegistroD500 { get; set; }

        public virtual IRegistroD500 CriarRegistroD500()
        {
            return new RegistroD500Default();
        }
        public virtual void AdicionarRegistroD500(IRegistroD500 registroD500)
        {
            RegistroD500.Add(registroD500);
        }

        public override string Layout()
        {
            var sb = new StringBuilder();
            // Layout reads the CNPJ property here, so calling Layout is what triggers the CNPJ
            // validation.
            sb.Append(string.Empty
                + Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true)
                + Formatos.FormatarNumericoEfdContribuicoes(CNPJ, 14, true)
              );

            return (sb.Append(Formatos.Delimitador)).ToString().Trim();
        }
        public override int Contador
        {
            get
            {
                // Each list is null-checked separately, so replacing one list with null through
                // its setter drops only that branch from the count.
                return base.Contador
                      + (RegistroD100 == null ? 0 : RegistroD100.Sum(r => r.Contador))
                      + (RegistroD200 == null ? 0 : RegistroD200.Sum(r => r.Contador))
                      + (RegistroD500 == null ? 0 : RegistroD500.Sum(r => r.Contador));
            }
        }
    }
}
