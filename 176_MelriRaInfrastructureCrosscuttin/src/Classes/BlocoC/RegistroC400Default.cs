/*
 * Models the C400 line that identifies an ECF device by model code, device model, serial and
 * number, and owns the C405 entries filed under it. The constructor creates an empty RegistroC405
 * list, so AdicionarRegistroC405 works immediately on a new instance. Getters log missing or
 * invalid values into Erros yet return them, and Layout, reading each in turn, triggers those
 * checks. Contador folds the C405 subtree counts, which include their own children, into this
 * record's count.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC400Default : Registro, IRegistroC400
    {
        public RegistroC400Default()
        {
            RegistroC405 = new List<IRegistroC405>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;
        public override string REG => "C400";

        private string _codMod;
        public virtual string COD_MOD
        {
            get
            {
                // The accepted set here is narrower than in C395: only the models in the string
                // "02-2D" pass.
                if (!_codMod.StringIn("02-2D"))
                {
                    Erros.Add("Campo Código do modelo inválido para o registro.");
                }

                return _codMod;
            }
            set { _codMod = value; }
        }

        private string _ecfMod;
        public virtual string ECF_MOD
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_ecfMod))
                {
                    Erros.Add("Campo Modelo do ECF não foi informado.");
                }

                return _ecfMod;
            }
            set { _ecfMod = value; }
        }

        private string _ecfFab;
        public virtual string ECF_FAB
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_ecfFab))
                {
                    Erros.Add("Campo Número de série de fabricação do ECF não foi informado.");
                }

                return _ecfFab;
            }
            set { _ecfFab = value; }
        }

        private int _ecfCx;
        public virtual int ECF_CX
        {
            get
            {
                // An unset int is zero, so a missing device number is reported; negative numbers
                // pass this check.
                if (_ecfCx.Equals(0))
                {
                    Erros.Add("Campo Número do ECF inválido.");
                }

                return _ecfCx;
            }
            set { _ecfCx = value; }
        }

        public virtual List<IRegistroC405> RegistroC405 { get; set; }
        /// <summary>
        /// The created C405 is detached; the caller adds it with AdicionarRegistroC405 after
        /// filling it.
        /// </summary>
        public virtual IRegistroC405 CriarRegistroC405()
        {
            return new RegistroC405Default();
        }
        public virtual void AdicionarRegistroC405(IRegistroC405 registroC405)
        {
            RegistroC405.Add(registroC405);
        }

        public override string Layout()
        {
            // ECF_CX is written as an int padded with '0' to three characters, after ECF_MOD and
            // ECF_FAB.
            return (string.Empty + REG.FormatarAlfanumericoEfdContribuicoes(4, true)
                + COD_MOD.FormatarAlfanumericoEfdContribuicoes(2, true)
                + ECF_MOD.FormatarAlfanumericoEfdContribuicoes(20, true)
                + ECF_FAB.FormatarAlfanumericoEfdContribuicoes(20, true)
                + ECF_CX.FormatarAlfanumericoEfdContribuicoes(3, Direcao.Esquerda, '0')
                + Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            get
            {
                // If RegistroC405 is set to null it counts as zero instead of throwing.
                return base.Contador + (RegistroC405 == null ? 0 : RegistroC405.Sum(r => r.Contador));
            }
        }
    }
}
