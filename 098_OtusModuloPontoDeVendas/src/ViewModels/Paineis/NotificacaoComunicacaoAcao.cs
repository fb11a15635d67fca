/*
 * An Acao tied to a bico number and a concentrator communication situation.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class NotificacaoComunicacaoAcao : Acao
    {
        public NotificacaoComunicacaoAcao(BackgroundWorkerArgument action, int numeroBico, SituacaoComunicacaoConcentrador situacao) : base(action)
        {
            NumeroBico = numeroBico;
            Situacao = situacao;
            // The GUID Id from the base constructor is replaced: bico 4 gives "4" followed by the
            // situation's description text, so equal pairs share an Id.
            Id = NumeroBico + MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum.RetornarDescricao(situacao);
        }

        public int NumeroBico { get; }
        public SituacaoComunicacaoConcentrador Situacao { get; }
    }
}
