/*
 * Answers VidaLink price queries for a company and barcode. The sender gets the medication data
 * from produto.Obter(), or a not-found message when the repository returns nothing.
 */
using Akka.Actor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Distributed.Akka.Main.Actors
{
    public class ConsultaProdutoPbmServerActor : ReceiveActor
    {
        public ConsultaProdutoPbmServerActor(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
           
            Receive<PesquisarProdutoVidaLinkRequest>(
              x =>
              {
                  var produto = produtoServicoEmpresaRepositoryRead.ObterPrecosVidaLink(x.IdEmpresa, x.CodigoBarras);

                  if (HelperObject.IsNull(produto))
                  {
                      // The reply carries the searched barcode back, so the requester can match it
                      // to its query.
                      Sender.Tell(new CodigoBarrasNaoLocalizadoResponse(x.CodigoBarras));
                      return;
                  }
                  Sender.Tell(new PesquisarMedicamentoResponse(produto.Obter()));
              });
        }
    }
}
