/*
 * Builds the text line of register C380 and holds its child C381 and C385 records. Code, dates,
 * document numbers and amounts are stored in private fields and checked on read, adding messages
 * to the inherited Erros, so Layout both formats and validates. Children are created with the
 * Criar methods and must then be passed to the matching Adicionar method to be kept. Contador adds
 * the counts of all children to the record's own count.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC380Default : Registro, IRegistroC380
    {
        private string _codMod;
        private decimal _vlDoc;
        private decimal _vlDocCanc;
        private DateTime _dtDocIni;
        private DateTime _dtDocFin;
        private long? _numDocIni;
        private long? _numDocFin;

        /// <summary>
        /// Both child lists start empty so the Adicionar methods can append at once; the setters
        /// can still replace them with null.
        /// </summary>
        public RegistroC380Default()
        {
            RegistroC381 = new List<IRegistroC381>();
            RegistroC385 = new List<IRegistroC385>();
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }

        public override string REG
        {
            get
            {
                return "C380";
            }
        }

        public virtual string COD_MOD 
        {
            get
            {
                // A message is added whenever HelperString.StringIn returns false for the stored
                // code with "02".
                if(!HelperString.StringIn(_codMod, "02"))
                    Erros.Add("Campo Código do modelo inválido para o registro.");

                return _codMod;
            }
            set
            {
                _codMod = value;
            }
        }

        public virtual DateTime DT_DOC_INI {
            get
            {
                // DT_DOC_INI has no check of its own; it is compared only inside the DT_DOC_FIN
                // getter.
                return _dtDocIni; 
            }
            set
            {
                _dtDocIni = value;
            }
        }
        public virtual DateTime DT_DOC_FIN
        {
            get
            {
                // Compares the raw fields, so reading the final date checks it against the start
                // date without reading DT_DOC_INI; two unset dates are both default(DateTime) and
                // pass.
                if(_dtDocFin < _dtDocIni)
                    Erros.Add("Campo Data de emissão final não pode ser menor que a data de emissão inicial.");

                return _dtDocFin;
            }
            set
            {
                _dtDocFin = value;
            }
        }
        public virtual long? NUM_DOC_INI { 
            get
            {
                // A null number compares false with 0, so only an explicit 0 is reported.
                if (_numDocIni == 0)
                    Erros.Add("Campo Número do documento inicial igual a zero.");

                return _numDocIni;
            }
            set
            {
                _numDocIni = value;
            }
        }
        public virtual long? NUM_DOC_FIN {
            get
            {
                if (_numDocFin == 0)
                    Erros.Add("Campo Número do documento final igual a zero.");

                // Uses the _numDocIni field, so no message about the start number is added here;
                // if either number is null the lifted comparison is false and nothing is reported,
                // while 100 against 150 adds the message.
                if(_numDocFin < _numDocIni)
                    Erros.Add("Campo Número do documento final menor que o inicial.");

                return _numDocFin;
            } 
            set
            {
                _numDocFin = value;
            }
        }
        public virtual decimal VL_DOC {
            get{
                // Zero passes; only a negative total is reported.
                if(_vlDoc < 0)
                    Erros.Add("Campo Valor total dos documentos emitidos inválido.");
                return _vlDoc;
            }
            set
            {
                _vlDoc = value;
            }
        }
        public virtual decimal VL_DOC_CANC
        {
            get
            {
                if (_vlDocCanc < 0)
                    Erros.Add("Campo Valor total dos documentos cancelados no período inválido.");
                return _vlDocCanc;
            }
            set
            {
                _vlDocCanc = value;
            }
        }
        public virtual List<IRegistroC381> RegistroC381 { get; set; }
        /// <summary>
        /// The new child is returned but not stored; call AdicionarRegistroC381 with it or it is
        /// neither written nor counted.
        /// </summary>
        public virtual IRegistroC381 CriarRegistroC381()
        {
            return new RegistroC381Default();
        }
        public virtual void AdicionarRegistroC381(IRegistroC381 registroC381)
        {
            RegistroC381.Add(registroC381);
        }

        public virtual List<IRegistroC385> RegistroC385 { get; set; }
        /// <summary>
        /// As with C381, the created record must be handed to AdicionarRegistroC385 to be kept.
        /// </summary>
        public virtual IRegistroC385 CriarRegistroC385()
        {
            return new RegistroC385Default();
        }
        public virtual void AdicionarRegistroC385(IRegistroC385 registroC385)
        {
            RegistroC385.Add(registroC385);
        }

        public override string Layout()
        {
            var str = new StringBuilder();
            str.Append(string.Empty);
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4));
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(COD_MOD, 2));
            str.Append(Formatos.FormatarDataEfdContribuicoes(DT_DOC_INI));
            str.Append(Formatos.FormatarDataEfdContribuicoes(DT_DOC_FIN));
            // The long? document numbers go through the alphanumeric formatter with a size
            // argument of 6.
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(NUM_DOC_INI, 6));
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(NUM_DOC_FIN, 6));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_DOC, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_DOC_CANC, formatarZero: true));
            str.Append(Formatos.Delimitador);
            return str.ToString().Trim();
        }

        public override int Contador
        {
            get
            {
                // A null list adds 0 instead of throwing. For example, if base.Contador gives 1,
                // two C381 children each count 1 and one C385 counts 1, the result is 1 + 2 + 1 =
                // 4; each child's own Contador may include further nested records.
                return base.Contador + (RegistroC381 == null ? 0 : RegistroC381.Sum(r => r.Contador)) + (RegistroC385 == null ? 0 : RegistroC385.Sum(r => r.Contador));
            }
        }
    }
}
