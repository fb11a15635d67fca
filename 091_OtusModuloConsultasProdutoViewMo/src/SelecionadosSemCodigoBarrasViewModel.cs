/*
 * Wraps each product DTO in a ConsultaProduto, keeps them in an observable list and asks the
 * ParametrizaSoft service for tax data on each one by NCM, CEST, barcode and description.
 * Consultar walks the list in order and awaits one post per product. For each product it writes
 * back either the returned message and status flags or the tax fields. Valido and the three Obter
 * methods read those flags from the same list, so their results change only after Consultar has
 * run.
 */
namespace Otus.Modulo.ConsultasProduto.ViewModels
{
    #region Using

    using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Service.ParametrizaSoft;
    using MelriRa.Infrastructure.Crosscutting.Service.ParametrizaSoft.Classes.Base;
    using Otus.Infraestrutura.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IdentityModel;
    using System.Linq;
    using System.Threading.Tasks;

    #endregion

    public class SelecionadosSemCodigoBarrasViewModel : ViewModelDtoBase<IEnumerable<ConsultaProduto>>
    {
        public SelecionadosSemCodigoBarrasViewModel(IEnumerable<ConsultaProdutoDto> produtos, ApiParametrizaSoftService apiParametrizaSoftService)
          : base(produtos.Select(x => new ConsultaProduto(x)))
        {
            _apiParametrizaSoftService = apiParametrizaSoftService;
            // Lista is filled from the projected sequence handed to the base, and every later read
            // and write goes through Lista's items.
            Lista = new ObservableCollection<ConsultaProduto>(Dto);
        }

        public ObservableCollection<ConsultaProduto> Lista
        {
            get { return GetProperty(() => Lista); }
            set { SetProperty(() => Lista, value); }
        }

        public override void ProjectedAsViewModel() { }

        /// <summary>
        /// True only while no item has been marked as consulted via NCM and CEST; an empty list
        /// also gives true.
        /// </summary>
        public override bool Valido => Lista.All(x => !x.Dto.ConsultadoViaNcmECest);

        public async Task Consultar()
        {
            // Requests run one after another; a failure on one product is recorded on that item
            // and the loop moves on.
            foreach (var produto in Lista)
            {
                try
                {
                    #region ParametrizaSoft

                    Produto imposto = await _apiParametrizaSoftService.PostAsync(ParametrizaSoftPostProduto.Criar()
                        .ComProdutoCliente(ProdutoCliente.Criar()
                            .ComIdProdutoCliente(produto.Dto.IdProdutoServicoEmpresa)
                            .ComCest(produto.Dto.CestBase)
                            .ComNcm(produto.Dto.NcmBase)
                            .ComCodigoBarras(produto.Dto.CodigoBarras)
                            .ComDescricao(produto.Dto.Descricao)), "application/json");

                    // A non-empty message means no tax data is applied; the item keeps the message
                    // and the loop skips to the next product.
                    if (!string.IsNullOrEmpty(imposto.Mensagem))
                    {
                        produto.Mensagem = imposto.Mensagem;

                        // A refused product gets ConsultaProibida and extra text, and skips the
                        // analysis check below.
                        if (imposto.Mensagem.Contains("Produto não permitido para consulta NCM e CEST"))
                        {
                            produto.Mensagem = $"{imposto.Mensagem} Produto já enviado anteriormente, porém, ainda não corrigido.";
                            produto.Dto.ConsultaProibida = true;
                            continue;
                        }
                        if (imposto.Mensagem.Contains("Produto enviado para análise"))
                        {
                            produto.Dto.EnviadoParaAnalise = true;
                        }
                        continue;
                    }

                    // Reaching here means the response carried no message, so the returned tax
                    // fields are copied onto the item.
                    produto.Dto.ConsultadoViaNcmECest = true;
                    produto.NcmApi = imposto.NCM;
                    // An empty, "0" or "0000000" CEST becomes empty; any other value is padded on
                    // the left with '0' to seven characters, so "123" becomes "0000123".
                    produto.CestApi = string.IsNullOrEmpty(imposto.CEST) || imposto.CEST.Equals("0") || imposto.CEST.Equals("0000000") ? string.Empty : imposto.CEST.PreencherComCaractereEsquerda(7, '0');
                    // An empty CFOP defaults to "5102".
                    produto.CfopApi = string.IsNullOrEmpty(imposto.CFOP) ? "5102" : imposto.CFOP;
                    produto.CstIcmsApi = imposto.CST_ICMS;
                    produto.AliquotaIcmsApi = imposto.Aliq_ICMS;
                    produto.CstPisApi = imposto.CST_PIS;
                    produto.AliquotaPisApi = imposto.Aliq_PIS;
                    produto.CstCofinsApi = imposto.CST_COFINS;
                    produto.AliquotaCofinsApi = imposto.Aliq_COFINS;
                    // After the loop, Selecionado holds the last product that received tax data.
                    Selecionado = produto;

                    #endregion
                }
                catch (BadRequestException badRequestException)
                {
                    produto.Mensagem = HelperException.RetornarUltimaMensagemDaException(badRequestException);
                }
                catch (Exception exception)
                {
                    produto.Mensagem = HelperException.RetornarUltimaMensagemDaException(exception);
                }
            }
        }

        public ConsultaProduto Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        /// <summary>
        /// Only items that were consulted and also show a divergence are returned for update.
        /// </summary>
        public IEnumerable<ConsultaProdutoDto> ObterProdutosPodeAtualizar() => Lista.Where(x => x.PossuiDivergencia && x.Dto.ConsultadoViaNcmECest).Select(y => y.Dto);

        public IEnumerable<ConsultaProdutoDto> ObterProdutosEnviadosParaAnalise() => Lista.Where(x => x.Dto.EnviadoParaAnalise).Select(y => y.Dto);

        private readonly ApiParametrizaSoftService _apiParametrizaSoftService;

        /// <summary>
        /// Lists the items whose consultation was refused by the service in Consultar.
        /// </summary>
        public IEnumerable<ConsultaProdutoDto> ObterProdutosConsultaProibida() => Lista.Where(x => x.Dto.ConsultaProibida).Select(y => y.Dto);
    }
}
