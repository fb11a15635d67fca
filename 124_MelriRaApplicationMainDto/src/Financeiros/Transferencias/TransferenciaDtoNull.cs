/*
 * Stands in for an absent transfer by overriding each listed property getter of TransferenciaDto
 * to return a fixed neutral value. Nested references yield other null-object types, strings yield
 * empty, amounts zero, and dates minimum values. Callers can read any of these members without
 * null checks, but the values carry no real data.
 */
namespace MelriRa.Application.Main.Dto.Financeiros.Transferencias
{
    /// <summary>
    /// Only getters are overridden, so these properties return the fixed values below whatever a
    /// caller assigns.
    /// </summary>
    public class TransferenciaDtoNull : TransferenciaDto
    {
        /// <summary>
        /// A new PessoaDtoNull is built on every read, so repeated reads never return the same
        /// instance.
        /// </summary>
        public override Cadastros.Pessoas.PessoaDto Empresa 
        { 
            get 
            { 
                return new Cadastros.Pessoas.PessoaDtoNull(); 
            } 
        }

        public override Cadastros.Pessoas.PessoaDto EmpresaDestino 
        { 
            get 
            { 
                return new Cadastros.Pessoas.PessoaDtoNull(); 
            } 
        }

        /// <summary>
        /// Both account getters return a fresh ContaDtoNull each time, keeping chained reads such
        /// as ContaOrigem members free of null.
        /// </summary>
        public override Contas.ContaDto ContaOrigem 
        { 
            get 
            { 
                return new Contas.ContaDtoNull(); 
            } 
        }

        public override Contas.ContaDto ContaDestino 
        { 
            get 
            { 
                return new Contas.ContaDtoNull(); 
            } 
        }

        /// <summary>
        /// Text members return an empty string instead of null, so string operations on them do not
        /// throw.
        /// </summary>
        public override string Descricao 
        { 
            get 
            { 
                return string.Empty; 
            } 
        }

        public override string Documento 
        { 
            get 
            { 
                return string.Empty; 
            } 
        }

        public override string Observacao 
        { 
            get 
            { 
                return string.Empty; 
            } 
        }

        /// <summary>
        /// Reads as zero, so adding this transfer into a sum leaves the sum unchanged.
        /// </summary>
        public override decimal Valor 
        { 
            get 
            { 
                return decimal.Zero; 
            } 
        }

        /// <summary>
        /// DateTime.MinValue marks the missing competence date; a date comparison will place this
        /// transfer before any real one.
        /// </summary>
        public override System.DateTime DataHoraCompetencia 
        { 
            get 
            { 
                return System.DateTime.MinValue; 
            } 
        }

        /// <summary>
        /// Reads false, so filters on Ativo exclude this transfer.
        /// </summary>
        public override bool Ativo 
        { 
            get 
            { 
                return false; 
            } 
        }

        /// <summary>
        /// Empty Id, like the other text members, rather than null.
        /// </summary>
        public override string Id 
        { 
            get 
            { 
                return string.Empty; 
            } 
        }

        public override System.DateTime DataInclusao 
        { 
            get 
            { 
                return System.DateTime.MinValue; 
            } 
        }

        /// <summary>
        /// TimeSpan.Zero as the version, the same neutral choice as the zero amount.
        /// </summary>
        public override System.TimeSpan Versao 
        { 
            get 
            { 
                return System.TimeSpan.Zero; 
            } 
        }
    }
}
