/*
 * Carries what is needed to send one movement over WhatsApp: its XML text, the movement and a
 * printed sales record. As in the email variant, each backing field starts with a non-null default
 * and each setter throws ArgumentNullException on null. An unset instance holds an empty string, a
 * MovimentacaoDtoNull and a new RegistroVendaImpresso.
 */
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Model.RegistroVenda;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public class ConfiguracaoWhatsAppMovimentacaoDto
    {
        public string Xml
        {
            [return: NotNull] get
            {
                return _xml;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(Xml) + "' to null.");
                }

                _xml = value;
            }
        }

        public Movimentacoes.MovimentacaoDto MovimentacaoDto
        {
            [return: NotNull] get { return _movimentacaoDto; }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(MovimentacaoDto) + "' to null.");
                }

                _movimentacaoDto = value;
            }
        }

        /// <summary>
        /// Unlike the other properties, its default is a plain new RegistroVendaImpresso rather
        /// than a Null variant.
        /// </summary>
        public RegistroVendaImpresso RegistroVendaImpresso
        {
            [return: NotNull]
            get
            {
                return _registroVendaImpresso;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(RegistroVendaImpresso) + "' to null.");
                }

                _registroVendaImpresso = value;
            }
        }

        private string _xml = string.Empty;
        private Movimentacoes.MovimentacaoDto _movimentacaoDto = new Movimentacoes.MovimentacaoDtoNull();
        private RegistroVendaImpresso _registroVendaImpresso = new RegistroVendaImpresso();
    }
}
