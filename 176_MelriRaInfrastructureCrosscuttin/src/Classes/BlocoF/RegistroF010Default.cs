/*
 * Represents an F010 record identified by CNPJ and holding two child lists, F100 and F550. Its
 * Contador folds in the counts of every child. F001 sums these counts in turn to set IND_MOV and
 * feed the F990 total.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoF;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoF
{
    public class RegistroF010Default : Registro, IRegistroF010
    {
        #region Constructors

        public RegistroF010Default()
        {
            // Both lists start empty, so the Adicionar methods can append at once and each sums to
            // zero in Contador before any child is added.
            RegistroF100 = new List<IRegistroF100>();
            RegistroF550 = new List<IRegistroF550>();
        }
        #endregion

        #region Implementation of IRegistroF010

        public virtual string CNPJ { get; set; }

        public virtual List<IRegistroF100> RegistroF100 { get; set; }

        /// <summary>
        /// Creates a detached F100; the caller fills it and must pass it to AdicionarRegistroF100
        /// for it to count.
        /// </summary>
        public virtual IRegistroF100 CriarRegistroF100()
        {
            return new RegistroF100Default();
        }

        public virtual void AdicionarRegistroF100(IRegistroF100 registroF100)
        {
            RegistroF100.Add(registroF100);
        }

        public virtual List<IRegistroF550> RegistroF550 { get; set; }

        /// <summary>
        /// Same create-then-add pattern as F100.
        /// </summary>
        public virtual IRegistroF550 CriarRegistroF550()
        {
            return new RegistroF550Default();
        }

        public virtual void AdicionarRegistroF550(IRegistroF550 registroF550)
        {
            RegistroF550.Add(registroF550);
        }

        #endregion

        #region Implementation of IRegistro

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "F010"; }
        }

        public override string Layout()
        {
            var layout = string.Empty +
                         REG.FormatarAlfanumericoEfdContribuicoes(4) +
                         CNPJ.FormatarNumericoEfdContribuicoes(14) +
                         Formatos.Delimitador;

            return layout.Trim();
        }

        public override int Contador
        {
            get
            {
                // Example: a base count of 1 with two F100 and one F550, each counting 1, gives 4.
                return base.Contador +
                       (RegistroF100 == null ? 0 : RegistroF100.Sum(r => r.Contador)) +
                       (RegistroF550 == null ? 0 : RegistroF550.Sum(r => r.Contador));
            }
        }

        #endregion
    }
}
