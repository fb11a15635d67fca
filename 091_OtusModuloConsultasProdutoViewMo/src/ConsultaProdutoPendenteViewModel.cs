/*
 * Loads the product list that the ParametrizaSoft API returns for ParametrizaSoftGetProdutoCliente
 * and shows it for review. Consultar fetches the whole list in one call. For each product it
 * builds a new ConsultaProduto: the API id, barcode and description go into its DTO, and the
 * fiscal fields go into its *Api properties. Each row is then appended to Lista.
 * ObterProdutosPodeAtualizar then returns the DTOs of the rows that were copied without error.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IdentityModel;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ParametrizaSoft;
using MelriRa.Infrastructure.Crosscutting.Service.ParametrizaSoft.Classes.Base;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConsultasProduto.ViewModels
{
    public class ConsultaProdutoPendenteViewModel : ViewModelDtoBase<IEnumerable<ConsultaProduto>>
    {
        private readonly ApiParametrizaSoftService _apiParametrizaSoftService;

        /// <summary>
        /// The base gets null, so this view model keeps its rows only in Lista, which starts empty.
        /// </summary>
        public ConsultaProdutoPendenteViewModel(ApiParametrizaSoftService apiParametrizaSoftService) : base(null)
        {
            _apiParametrizaSoftService = apiParametrizaSoftService;
            Lista = new ObservableCollection<ConsultaProduto>();
        }

        public ObservableCollection<ConsultaProduto> Lista
        {
            get { return GetProperty(() => Lista); }
            set { SetProperty(() => Lista, value); }
        }

        public override void ProjectedAsViewModel()
        {
        }

        public override bool Valido { get { return true; } }
        public async Task Consultar()
        {
            // The outer try covers the API call; if it fails, the error is shown and Lista stays
            // as it was.
            try
            {
                var produtos = await _apiParametrizaSoftService.GetAsync<List<Produto>>(ParametrizaSoftGetProdutoCliente.Criar());
                // Rows are appended without clearing Lista, so a second call adds the products
                // again after the first set.
                foreach (var produto in produtos)
                {
                    var novoProduto = new ConsultaProduto(new ConsultaProdutoDto());

                    // The flag is set first, so a row copied in full counts as updatable. An
                    // exception while copying clears the flag and records the message on the row,
                    // but the row is still added.
                    try
                    {
                        novoProduto.Dto.RetornoProdutoPendente = true;
                        novoProduto.Dto.IdProdutoServicoEmpresa = produto.Id;
                        novoProduto.Dto.CodigoBarras = produto.CodBarras;
                        novoProduto.Dto.Descricao = produto.Descricao;
                        novoProduto.NcmApi = produto.NCM;
                        // A null or empty CFOP falls back to "5102".
                        novoProduto.CfopApi = string.IsNullOrEmpty(produto.CFOP) ? "5102" : produto.CFOP;
                        // A null CEST or the value "0" becomes an empty string. Any other value,
                        // an empty one included, goes to PreencherComCaractereEsquerda with length
                        // 7 and fill '0'.
                        novoProduto.CestApi = HelperObject.IsNull(produto.CEST) || produto.CEST.Equals("0") ? string.Empty : HelperString.PreencherComCaractereEsquerda(produto.CEST, 7, '0');
                        novoProduto.CstIcmsApi = produto.CST_ICMS;
                        novoProduto.AliquotaIcmsApi = produto.Aliq_ICMS;
                        novoProduto.CstPisApi = produto.CST_PIS;
                        novoProduto.AliquotaPisApi = produto.Aliq_PIS;
                        novoProduto.CstCofinsApi = produto.CST_COFINS;
                        novoProduto.AliquotaCofinsApi = produto.Aliq_COFINS;

                    }
                    catch (BadRequestException ex)
                    {
                        novoProduto.Mensagem = ex.RetornarUltimaMensagemDaException();
                        novoProduto.Dto.RetornoProdutoPendente = false;
                        // Only bad-request errors are also shown to the user; other failures are
                        // recorded on the row alone.
                        ex.ShowLastException();
                    }
                    catch (Exception ex)
                    {
                        novoProduto.Mensagem = ex.RetornarUltimaMensagemDaException();
                        novoProduto.Dto.RetornoProdutoPendente = false;
                    }

                    Lista.Add(novoProduto);
                }
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
        }

        public IEnumerable<ConsultaProdutoDto> ObterProdutosPodeAtualizar()
        {
            // Rows whose copy failed have the flag false and are left out.
            return Lista.Where(x => x.Dto.RetornoProdutoPendente).Select(y => y.Dto);
        }

    }
}
