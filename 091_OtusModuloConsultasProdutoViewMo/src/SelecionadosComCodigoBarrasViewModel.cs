/*
 * Queries the ParametrizaSoft API one barcode at a time for the products the user picked, and
 * marks which ones came back with data. The constructor wraps each DTO in a ConsultaProduto and
 * fills Lista. Consultar walks Lista in order and awaits each request before starting the next.
 * For each row it copies the API's fiscal fields into the *Api properties and sets
 * ConsultadoViaCodigoBarras, while Selecionado follows the row last handled. After a run,
 * ObterProdutosPodeAtualizar and ObterProdutosNaoConsultados split the rows by that flag.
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
    public class SelecionadosComCodigoBarrasViewModel : ViewModelDtoBase<IEnumerable<ConsultaProduto>>
    {
        private readonly ApiParametrizaSoftService _apiParametrizaSoftService;

        public SelecionadosComCodigoBarrasViewModel(IEnumerable<ConsultaProdutoDto> produtos, ApiParametrizaSoftService apiParametrizaSoftService) : base(produtos.Select(x => new ConsultaProduto(x)))
        {
            _apiParametrizaSoftService = apiParametrizaSoftService;
            Lista = new ObservableCollection<ConsultaProduto>(Dto);
        }

        public ObservableCollection<ConsultaProduto> Lista
        {
            get { return GetProperty(() => Lista); }
            set { SetProperty(() => Lista, value); }
        }

        public override void ProjectedAsViewModel()
        {
        }

        public override bool Valido
        {
            // True only while no row has been consulted, which includes an empty list; one
            // successful request makes it false.
            get { return Lista.All(x => !x.Dto.ConsultadoViaCodigoBarras); }
        }

        public async Task Consultar()
        {
            foreach (var consultaProduto in Lista)
            {
                try
                {
                    var produto = await _apiParametrizaSoftService.GetAsync<Produto>(ParametrizaSoftGetProdutoCodigoBarras.Criar().ComCodigoBarras(consultaProduto.Dto.CodigoBarras));

                    // The flag is set before the fields are copied, so a row whose copy throws
                    // still counts as consulted and carries the error message.
                    consultaProduto.Dto.ConsultadoViaCodigoBarras = true;

                    consultaProduto.CfopApi = string.IsNullOrEmpty(produto.CFOP) ? "5102" : produto.CFOP;
                    consultaProduto.NcmApi = produto.NCM;
                    // Null, empty, "0" and "0000000" all give an empty CEST; other values go to
                    // PreencherComCaractereEsquerda with length 7 and fill '0'.
                    consultaProduto.CestApi = string.IsNullOrEmpty(produto.CEST) || produto.CEST.Equals("0") || produto.CEST.Equals("0000000")  ? string.Empty : HelperString.PreencherComCaractereEsquerda(produto.CEST, 7, '0');
                    consultaProduto.CstIcmsApi = produto.CST_ICMS;
                    consultaProduto.AliquotaIcmsApi = produto.Aliq_ICMS;
                    consultaProduto.CstPisApi = produto.CST_PIS;
                    consultaProduto.AliquotaPisApi = produto.Aliq_PIS;
                    consultaProduto.CstCofinsApi = produto.CST_COFINS;
                    consultaProduto.AliquotaCofinsApi = produto.Aliq_COFINS;

                    Selecionado = consultaProduto;
                }
                catch (BadRequestException ex)
                {
                    consultaProduto.Mensagem = ex.RetornarUltimaMensagemDaException();
                    ex.ShowLastException();
                    // A bad-request error stops the whole run. The rest of Lista keeps the flag
                    // false and appears in ObterProdutosNaoConsultados.
                    break;
                }
                catch (Exception ex)
                {
                    // Any other error only marks this row, and the loop goes on to the next.
                    consultaProduto.Mensagem = ex.RetornarUltimaMensagemDaException();
                    Selecionado = consultaProduto;
                }
            }
        }

        public ConsultaProduto Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public IEnumerable<ConsultaProdutoDto> ObterProdutosPodeAtualizar()
        {
            // A row needs both a completed query and a divergence reported by ConsultaProduto.
            return Lista.Where(x => x.PossuiDivergencia && x.Dto.ConsultadoViaCodigoBarras).Select(y => y.Dto);
        }

        public IEnumerable<ConsultaProdutoDto> ObterProdutosNaoConsultados()
        {
            return Lista.Where(x => !x.Dto.ConsultadoViaCodigoBarras).Select(y => y.Dto);
        }
    }
}
