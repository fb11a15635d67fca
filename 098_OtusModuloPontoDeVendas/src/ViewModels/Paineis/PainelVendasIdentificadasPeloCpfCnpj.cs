/*
 * Screen that generates the file of sales identified by CPF/CNPJ. The constructor adds three
 * fields in this order: a start month/year, an end month/year, and a filter combo. The filter
 * offers the complete option or a CPF or CNPJ combo. F2Method turns the chosen months and filter
 * into query parameters and fetches the Z4 records through the service channel. It then builds the
 * file from the Z1 company data of the session's selected profile, the Z2/Z3 data of the auxiliary
 * service and those Z4 records, saves it under the Fiscal folder and returns to the previous
 * panel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.Resource;
using System.Linq;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelVendasIdentificadasPeloCpfCnpj : PainelInteracao<PainelVendasIdentificadasPeloCpfCnpj>
    {
        private readonly IWService _service;
        private readonly IArquivoAuxiliarService _arquivoAuxiliarService;
        private readonly ISessaoService _sessaoService;
        /// <summary>
        /// Read by F2Method only for its Year and Month, so the day chosen is ignored.
        /// </summary>
        private readonly ItemInteracaoMesAnoFocusable _mesAnoInicial;
        private readonly ItemInteracaoMesAno _mesAnoFinal;
        /// <summary>
        /// Holds the three filter options, and its ItemSelecionado decides between a complete file
        /// and a single document.
        /// </summary>
        private readonly Lista<IItemInteracao> _itemFiltro;

        /// <summary>
        /// Leaves the services and fields unset; only the constructor below builds the fields.
        /// </summary>
        public PainelVendasIdentificadasPeloCpfCnpj()
        {
            
        }

        public PainelVendasIdentificadasPeloCpfCnpj(IWService service, IArquivoAuxiliarService arquivoAuxiliarService,
            ISessaoService sessaoService, Seletor<IPainel> seletor) : base(seletor)
        {
            _service = service;
            _arquivoAuxiliarService = arquivoAuxiliarService;
            _sessaoService = sessaoService;

            // Both month fields start at the current month, so an untouched form covers just this
            // month.
            _mesAnoInicial = ItemInteracaoBase<ItemInteracaoMesAnoFocusable, DateTime>.Criar()
                .ComDescricao("Mês/Ano inicial")
                .ComValor(DateTime.Now).Build();

            Campos.Add(_mesAnoInicial);

            _mesAnoFinal = ItemInteracaoBase<ItemInteracaoMesAno, DateTime>.Criar()
                .ComDescricao("Mês/Ano final")
                .ComValor(DateTime.Now).Build();

            Campos.Add(_mesAnoFinal);

            // The presence of this item as the selection, not its "C" value, is what F2Method
            // reads as a complete file.
            ItemInteracaoTexto itemCompleto = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
                .ComDescricao("Completo")
                .ComValor("C").Build();

            var itemCpf = ItemInteracaoBase<ItemInteracaoCpf, Cpf>.Criar().ComDescricao("Cpf").Build();

            Lista<IItemInteracao> listaItensCpf = new Lista<IItemInteracao>();
            listaItensCpf.Adicionar(itemCpf);
            // Each document type is wrapped in its own combo so F2Method can tell CPF from CNPJ by
            // the inner item's type.
            ItemInteracaoComboBox itemCPF =
                ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                    .ComDescricao("Cpf")
                    .ComValor(listaItensCpf).Build();


            var itemCnpj = ItemInteracaoBase<ItemInteracaoCnpj, Cnpj>.Criar().ComDescricao("Cnpj").Build();

            Lista<IItemInteracao> listaItensCnpj = new Lista<IItemInteracao>();
            listaItensCnpj.Adicionar(itemCnpj);
            ItemInteracaoComboBox itemCNPJ =
                ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                    .ComDescricao("Cnpj")
                    .ComValor(listaItensCnpj).Build();
            

            _itemFiltro = new Lista<IItemInteracao>();
            _itemFiltro.Adicionar(itemCompleto, itemCPF, itemCNPJ);

            Campos.Add(ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                .ComDescricao("Filtro")
                .ComValor(_itemFiltro)
                .Build());
        }

        public override string Titulo
        {
            get { return "Gerar arquivo eletrônico das vendas identificadas pelo CPF/CNPJ"; }
        }

        /// <summary>
        /// The method is async void, so it returns to its caller at the first await, before the
        /// file is written.
        /// </summary>
        protected override async void F2Method()
        {
            var parametros = new GeradorArquivoVendasIdentificadasCpfCnpjPafEcfDto
            {
                DataInicial = new DateTime(_mesAnoInicial.Valor.Year,_mesAnoInicial.Valor.Month,1),
                DataFinal = new DateTime(_mesAnoFinal.Valor.Year, _mesAnoFinal.Valor.Month, DateTime.DaysInMonth(_mesAnoFinal.Valor.Year, _mesAnoFinal.Valor.Month)),
                Completo = (_itemFiltro.ItemSelecionado as ItemInteracaoTexto).IsNotNull(),
                Documento = (_itemFiltro.ItemSelecionado as ItemInteracaoTexto).IsNull() ? (_itemFiltro.ItemSelecionado as ItemInteracaoComboBox).Valor.ItemSelecionado is ItemInteracaoCpf ? ((ItemInteracaoCpf) (_itemFiltro.ItemSelecionado as ItemInteracaoComboBox).Valor.ItemSelecionado).Valor.Numero : ((ItemInteracaoCnpj) (_itemFiltro.ItemSelecionado as ItemInteracaoComboBox).Valor.ItemSelecionado).Valor.Numero : string.Empty

            };

           // Z1 identifies the company of the profile currently selected in the session.
           var empresa = _sessaoService.Sessao.Perfis.ItemSelecionado.Empresa;

            // The same parameters that go into the file header also filter the Z4 records on the
            // server side.
            var registrosZ4 = await _service.Canal<IGeradorArquivoRegistrosPafEcfModuleService, Task<IEnumerable<RegistroZ4Dto>>>(
            x => x.ObterRegistrosZ4ArquivoVendasIdentificasCpfCnpj(parametros));
            
            var arquivo = new PafEcfArquivoVendaIdentificadaPeloCpfCnpj(
                new RegistroZ1(empresa.CpfCnpj, empresa.Ie, empresa.Im, empresa.Nome),
                new RegistroZ2(_arquivoAuxiliarService.Cnpj, _arquivoAuxiliarService.Ie, _arquivoAuxiliarService.Im,
                    _arquivoAuxiliarService.RazaoSocialSoftwareHouse),
                new RegistroZ3(_arquivoAuxiliarService.NumeroLaudo, _arquivoAuxiliarService.NomeAplicativo,
                    _arquivoAuxiliarService.VersaoAplicativo), parametros.Documento, parametros.DataInicial,
                parametros.DataFinal);

            // Each Z4 DTO is mapped one-to-one to a RegistroZ4 and appended after Z1–Z3.
            arquivo.AdicionarRegistrosZ4(
                registrosZ4.Select(x => new RegistroZ4(x.CpfCnpj, x.Total, x.DataInicial, x.DataFinal)));

            // The folder is resolved against the application's base directory, not the working
            // directory.
            arquivo.CaminhoDoArquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal");
            arquivo.ChavePrivada = Hash.RetornarChavePrivadaInformacaoDecifrada();

            // Path and private key are set before Salvar, which writes the file.
            arquivo.Salvar();

            DialogoFactory.MostrarDialogoConfirma($"Arquivo {arquivo.ObterCaminhoCompleto()} gerado com sucesso.");
            // Leaves the panel only after the confirmation dialog call.
            Seletor.Voltar();
        }

        public override void Load()
        {
        }

        public override void UnLoad()
        {
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }
    }
}
