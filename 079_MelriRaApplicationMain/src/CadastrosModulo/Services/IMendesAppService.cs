/*
 * Part of an application service that connects the program's product and tax records to the
 * IMendes service. The constructor stores many read and write repositories, the IMendes API
 * factory, a product-service app service and the NCM/NBS domain service. Other parts of the class
 * use these fields; this part adds two operations. AssinarServico sends a client registration to
 * the IMendes API of the caller's company and returns the status it sends back.
 * SelecionarCodigoBarrasArtificialAutomaticamente marks company products that match the
 * artificial-barcode specification and queues an update for each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.AssinaturaModulo.Services;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.Tributacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosSaneamento;
using MelriRa.Application.Main.Dto.Fiscal;
using MelriRa.Domain.Core.Entities;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ConsultasProduto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Familias;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Iva;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.SubFamilias;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Services.CadastrosSer;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Domain.Main.Services.FiscalSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.CadastroClientes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.ConsultaProdutos;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.CST.Base;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.CST.IVA;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.ConsultaProdutos;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.ConsultaProdutos.Enums;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.Enums;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.StatusCliente;
using MelriRa.Infrastructure.Crosscutting.Service.NotaFiscalConsumidorEletronico.Recibo.Extensoes;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NClone;
using MoreLinq;
using RetornoNsDto = MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.RetornoNsDto;
using CadastroClienteNsDto = MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.CadastroClienteNsDto;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
   public partial class IMendesAppService : IIMendesAppService
   {
      /// <summary>
      /// Builds the API client for a given company id, so each call can reach the IMendes account
      /// of a different company.
      /// </summary>
      private readonly IIMendesService _iMendesService;
      private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
      private readonly ITributacaoFederalRepositoryRead _tributacaoFederalRepositoryRead;
      private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
      private readonly IRepositoryRead<TributacaoIbsCbs> _tributacaoIbsCbsRepositoryRead;
      private readonly IRepositoryRead<TributacaoIs> _tributacaoIsRepositoryRead;
      private readonly IRepositoryWrite<TributacaoPISCOFINS> _tributacaoPisCofinsRepositoryWrite;
      private readonly IRepositoryWrite<TributacaoEstadual> _tributacaoEstadualRepositoryWrite;
      private readonly IRepositoryWrite<TributacaoIbsCbs> _tributacaoIbsCbsRepositoryWrite;
      private readonly IRepositoryWrite<TributacaoIs> _tributacaoIsRepositoryWrite;
      private readonly IRepositoryWrite<TributacaoFederal> _tributacaoFederalRepositoryWrite;
      private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
      private readonly IProdutoServicoEmpresaRepositoryWrite _produtoServicoEmpresaRepositoryWrite;
      private readonly IRepositoryRead<ConsultaProdutoIMendesLog> _consultaProdutoLogRepositoryRead;
      private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
      private readonly IRepositoryWrite<OperacaoFiscal> _operacaoFiscalRepositoryWrite;
      private readonly IRepositoryWrite<TributacaoIPI> _tributacaoIpiRepositoryWrite;
      private readonly IRepositoryRead<TributacaoIPI> _tributacaoIpiRepositoryRead;
      private readonly IRepositoryRead<TributacaoPISCOFINS> _tributacaoPisCofinsRepositoryRead;
      private readonly IRepositoryBaseWrite<TributacaoEstadualIMendes> _tributacaoEstadualIMendesRepositoryWrite;
      private readonly IRepositoryRead<TributacaoEstadualIMendes> _tributacaoEstadualIMendesRepositoryRead;
      private readonly IProdutoServicoAppService _produtoServicoAppService;
      private readonly INCMNBSService _ncmnbsService;
      /// <summary>
      /// Set once in the constructor, so one list lasts as long as the service instance. The field
      /// is readonly, but only the reference is fixed; its contents can still change.
      /// </summary>
      private readonly List<string> _listaErros;
      private readonly IRepositoryBaseWrite<ConsultaProdutoIMendesLog> _consultaProdutoLogRepositoryWrite;
      private readonly IProdutoServicoRepositoryWrite _produtoServicoRepositoryWrite;
      private readonly IRepositoryBaseWrite<TributacaoFederalIMendes> _tributacaoFederalIMendesRepositoryWrite;
      private readonly IRepositoryBaseWrite<TributacaoIMendesSaneamentoGradeBase> _tributacaoIMendesSaneamentoGradeRepositoryWrite;
      private readonly IRepositoryRead<TributacaoIMendesSaneamentoGradeBase> _tributacaoIMendesSaneamentoGradeRepositoryRead;
      /// <summary>
      /// The constructor does not assign this field or the two below it, so they are null until
      /// some operation sets them. Because they belong to the instance, operations that run on the
      /// same instance share their values.
      /// </summary>
      private Grupo _grupoOriginal;
      private GrupoRegraFiscalDto _grupoRegraFiscalOriginal;
      private CacheReferenciasIMendesSaneamentoGrade _cacheReferenciasIMendesSaneamentoGrade;

      #region Construtor
      /// <summary>
      /// Takes every dependency from the caller and only stores it; the constructor calls nothing
      /// external. The one exception is the NCM/NBS service, which arrives wrapped and is unwrapped
      /// here.
      /// </summary>
      public IMendesAppService(IIMendesService iMendesService, ITributacaoFederalRepositoryRead tributacaoFederalRepositoryRead,
          IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead, IRepositoryRead<TributacaoIbsCbs> tributacaoIbsCbsRepositoryRead, IRepositoryRead<TributacaoIs> tributacaoIsRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead, IRepositoryWrite<TributacaoEstadual> tributacaoEstadualRepositoryWrite, IRepositoryWrite<TributacaoIbsCbs> tributacaoIbsCbsRepositoryWrite, IRepositoryWrite<TributacaoIs> tributacaoIsRepositoryWrite,
          IRepositoryWrite<TributacaoPISCOFINS> tributacaoPisCofinsRepositoryWrite, IRepositoryWrite<TributacaoFederal> tributacaoFederalRepositoryWrite, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
          IProdutoServicoEmpresaRepositoryWrite produtoServicoEmpresaRepositoryWrite, IRepositoryRead<ConsultaProdutoIMendesLog> consultaProdutoLogRepositoryRead,
          IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead, IRepositoryWrite<OperacaoFiscal> operacaoFiscalRepositoryWrite, IRepositoryWrite<TributacaoIPI> tributacaoIpiRepositoryWrite,
          IDomainService<NCMNBSService> ncmNbsService, IProdutoServicoAppService produtoServicoAppService, IRepositoryBaseWrite<ConsultaProdutoIMendesLog> consultaProdutoLogRepositoryWrite,
          IRepositoryBaseWrite<TributacaoEstadualIMendes> tributacaoEstadualIMendesRepositoryWrite, IRepositoryRead<TributacaoEstadualIMendes> tributacaoEstadualIMendesRepositoryRead,
          IRepositoryRead<TributacaoIPI> tributacaoIpiRepositoryRead, IRepositoryRead<TributacaoPISCOFINS> tributacaoPisCofinsRepositoryRead, IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite, IRepositoryBaseWrite<TributacaoFederalIMendes> tributacaoFederalIMendesRepositoryWrite,
          IRepositoryBaseWrite<TributacaoIMendesSaneamentoGradeBase> tributacaoIMendesSaneamentoGradeRepositoryWrite,
          IRepositoryRead<TributacaoIMendesSaneamentoGradeBase> tributacaoIMendesSaneamentoGradeRepositoryRead)
      {
         _iMendesService = iMendesService;
         _tributacaoFederalRepositoryRead = tributacaoFederalRepositoryRead;
         _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
         _tributacaoIbsCbsRepositoryRead = tributacaoIbsCbsRepositoryRead;
         _tributacaoIsRepositoryRead = tributacaoIsRepositoryRead;
         _pessoaRepositoryRead = pessoaRepositoryRead;
         _tributacaoEstadualRepositoryWrite = tributacaoEstadualRepositoryWrite;
         _tributacaoIbsCbsRepositoryWrite = tributacaoIbsCbsRepositoryWrite;
         _tributacaoIsRepositoryWrite = tributacaoIsRepositoryWrite;
         _tributacaoPisCofinsRepositoryWrite = tributacaoPisCofinsRepositoryWrite;
         _tributacaoFederalRepositoryWrite = tributacaoFederalRepositoryWrite;
         _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
         _produtoServicoEmpresaRepositoryWrite = produtoServicoEmpresaRepositoryWrite;
         _consultaProdutoLogRepositoryRead = consultaProdutoLogRepositoryRead;
         _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
         _operacaoFiscalRepositoryWrite = operacaoFiscalRepositoryWrite;
         _tributacaoIpiRepositoryWrite = tributacaoIpiRepositoryWrite;
         _produtoServicoAppService = produtoServicoAppService;
         _consultaProdutoLogRepositoryWrite = consultaProdutoLogRepositoryWrite;
         _tributacaoEstadualIMendesRepositoryWrite = tributacaoEstadualIMendesRepositoryWrite;
         _tributacaoEstadualIMendesRepositoryRead = tributacaoEstadualIMendesRepositoryRead;
         _tributacaoIpiRepositoryRead = tributacaoIpiRepositoryRead;
         _tributacaoPisCofinsRepositoryRead = tributacaoPisCofinsRepositoryRead;
         _produtoServicoRepositoryWrite = produtoServicoRepositoryWrite;
         _tributacaoFederalIMendesRepositoryWrite = tributacaoFederalIMendesRepositoryWrite;
         _tributacaoIMendesSaneamentoGradeRepositoryWrite = tributacaoIMendesSaneamentoGradeRepositoryWrite;
         _tributacaoIMendesSaneamentoGradeRepositoryRead = tributacaoIMendesSaneamentoGradeRepositoryRead;
         // Keeps the wrapper's Instancia, not the IDomainService wrapper itself, so other code
         // uses the NCM/NBS service directly.
         _ncmnbsService = ncmNbsService.Instancia;
         // Starts empty for each new service instance.
         _listaErros = new List<string>();
      }
      #endregion

      #region Implementação IMendesAppService

      /// <summary>
      /// Posts the registration to the IMendes API of the company in usuarioIdentity.IdEmpresa and
      /// returns the StatusCliente that the API sends back.
      /// </summary>
      public async Task<StatusCliente> AssinarServico(CadastroCliente cadastroCliente, IUsuarioIdentity usuarioIdentity)
      {
         // The payload is built by IMendesPostCadCliente.Criar().ComCadastroCliente and sent as
         // application/json. The continuation reads task.Result. If the post fails, reading Result
         // throws an AggregateException, so the awaited call passes that wrapper to the caller
         // instead of the original exception.
         return await _iMendesService.GetApi(usuarioIdentity.IdEmpresa).PostAsync(IMendesPostCadCliente.Criar().ComCadastroCliente(cadastroCliente), "application/json")
            .ContinueWith(task => task.Result);
      }

      #endregion

      #region Métodos Aplicação IMendes

      /// <summary>
      /// Sets the artificial-barcode flag to true on every ProdutoEmpresa that the specification
      /// selects, queues a product update for each, and returns how many products were handled.
      /// </summary>
      public int SelecionarCodigoBarrasArtificialAutomaticamente()
      {
         // OfType keeps only ProdutoEmpresa entries, so other kinds of record that match the
         // specification are dropped. ToListEmptyWhenNull turns a null result into an empty list,
         // so the loop does not run and the count is zero.
         var produtosEmpresa = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorCodigoBarrasArtificial()).OfType<ProdutoEmpresa>().ToListEmptyWhenNull();
         foreach (var produtoEmpresa in produtosEmpresa)
         {
            // The change is made on the product that the company record points to, not on the
            // company record, and that product is what gets saved next.
            produtoEmpresa.Produto.AtualizarCodigoBarrasArtificial(true);
            // The task returned by UpdateAsync is not awaited, so the loop moves on right away.
            // The method can return before any update has finished, and errors from those updates
            // do not reach this method.
            _produtoServicoRepositoryWrite.UpdateAsync(produtoEmpresa.Produto);
         }

         // The count is the size of the filtered list, not the number of finished updates. For
         // example, if the specification finds four records and three are ProdutoEmpresa, the
         // method returns 3 as soon as the three updates have been started.
         return produtosEmpresa.Count;
      }

      #endregion
   }
}
