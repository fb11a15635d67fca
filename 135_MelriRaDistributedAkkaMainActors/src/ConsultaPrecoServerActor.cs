/*
 * Answers price-lookup messages from clients. A connect request gets the active issuing companies
 * as a dictionary from company id to label. A product search by company id and barcode gets either
 * the product's description, price and image or a not-found reply. Both repositories are injected
 * through the constructor, and each handler replies to the Sender of the message it is handling.
 */
using System.Linq;
using Akka.Actor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Distributed.Akka.Main.Actors
{
    public class ConsultaPrecoServerActor : ReceiveActor
    {
        public ConsultaPrecoServerActor(IRepositoryRead<Pessoa> pessoaRepositoryRead,
           IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            Receive<ConnectRequest>(
                x =>
                {
                    // Each key is the company Id as text, and each value joins the formatted
                    // CPF/CNPJ and the name with a space. ToDictionary throws if two companies
                    // give the same key.
                    var empresas = pessoaRepositoryRead.Find(
                        PessoaSpecifications.PorAtivo(PessoaSpecifications.PorEmitente())
                            ).ToDictionary(empresa => empresa.Id.ToString(),
                                empresa => $"{empresa.CpfCnpjFormatado} {empresa.Nome}");

                    Sender.Tell(new ConnectEmpresaResponse(empresas), Self);
                });

            Receive<PesquisarProdutoRequest>(
              x =>
              {
                  var produto = produtoServicoEmpresaRepositoryRead.ObterProdutoConsultaPreco(x.IdEmpresa, x.CodigoBarras);

                  if (HelperObject.IsNull(produto))
                  {
                      Sender.Tell(new ProdutoNaoLocalizadoResponse());
                      // Returning here keeps the sender from getting a second reply after the
                      // not-found message.
                      return;
                  }
                  Sender.Tell(new PesquisarProdutoResponse(produto.Descricao, produto.Preco, produto.Imagem));
              });
        }
    }
}
