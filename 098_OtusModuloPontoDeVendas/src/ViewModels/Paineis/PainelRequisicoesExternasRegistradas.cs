/*
 * Produces the electronic file of external requests for a date range chosen in two date fields. F2
 * fetches W4 records from a remote module service and builds a file with W1 (company of the
 * session's selected profile), W2 (data from the auxiliary-file service) and W3 (report number,
 * application name and version) headers. It adds the W4 records, saves the file under a Fiscal
 * folder in the application base directory using a private key, confirms the path and navigates
 * back. Load and UnLoad do nothing, so the date fields keep their values between visits to the
 * same instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;

using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;

using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelRequisicoesExternasRegistradas : PainelInteracao<PainelRequisicoesExternasRegistradas>
    {
        private readonly IWService _service;
        private readonly IArquivoAuxiliarService _arquivoAuxiliarService;
        private readonly ISessaoService _sessaoService;
        private readonly ItemInteracaoDataHoraFocusable _dataInicial;
        private readonly ItemInteracaoDataHora _dataFinal;

        public PainelRequisicoesExternasRegistradas()
        {
        }

        public PainelRequisicoesExternasRegistradas(IWService service, IArquivoAuxiliarService arquivoAuxiliarService, ISessaoService sessaoService, Seletor<IPainel> seletor)
            : base(seletor)
        {
            _service = service;
            _arquivoAuxiliarService = arquivoAuxiliarService;
            _sessaoService = sessaoService;
            // Both dates default to the moment the panel object was built, not the moment it is
            // shown, because Load never resets them.
            _dataInicial = ItemInteracaoBase<ItemInteracaoDataHoraFocusable, DateTime>.Criar().ComDescricao("Data inicial").ComValor(DateTime.Now).Build();
            Campos.Add(_dataInicial);
            _dataFinal = ItemInteracaoBase<ItemInteracaoDataHora, DateTime>.Criar().ComDescricao("Data final").ComValor(DateTime.Now).Build();
            Campos.Add(_dataFinal);
        }

        public override string Titulo => "Gerar arquivo eletrônico das requisições externas";

        protected override async void F2Method()
        {
            // The company is read when F2 runs, so W1 reflects the profile selected at that time.
            var empresa = _sessaoService.Sessao.Perfis.ItemSelecionado.Empresa;

            var parametro = new GeradorArquivoRequisicaoExternaDto()
            {
                DataInicial = _dataInicial.Valor,
                DataFinal = _dataFinal.Valor
            };

            // There is no try/catch, so a failure in this call ends the method before any file is
            // written or navigation happens.
            var registrosW4 = await _service.Canal((IGeradorArquivoRegistrosPafEcfModuleService x) => x.ObterRegistrosW4ArquivoRequisicaoExterna(parametro));

            var arq = new PafEcfArquivoRequisicaoExterna(
                    parametro.DataInicial,
                    parametro.DataFinal,
                    new RegistroW1(
                        empresa.CpfCnpj,
                        empresa.Ie,
                        empresa.Im,
                        empresa.Nome),
                    new RegistroW2(
                        _arquivoAuxiliarService.Cnpj,
                        _arquivoAuxiliarService.Ie,
                        _arquivoAuxiliarService.Im,
                        _arquivoAuxiliarService.RazaoSocialSoftwareHouse),
                    new RegistroW3(
                        _arquivoAuxiliarService.NumeroLaudo,
                        _arquivoAuxiliarService.NomeAplicativo,
                        _arquivoAuxiliarService.VersaoAplicativo)
                );
            // Each returned DTO is mapped field by field into a W4 record, with the last argument
            // fixed at 0 for every record.
            arq.AdicionarRegistrosW4(registrosW4.Select(x => new RegistroW4(x.OrigemRE, x.CRE, x.DAV, x.NumeroMesaContaCliente, x.CCF, x.ValorTotalRE, x.NumeroFabricacaoECF, x.Denegado, 0)));

            // Only the folder is set here; the full path shown to the user comes from
            // ObterCaminhoCompleto after saving.
            arq.CaminhoDoArquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal");
            // The key must be assigned before Salvar, which follows immediately.
            arq.ChavePrivada = Hash.RetornarChavePrivadaInformacaoDecifrada();
            arq.Salvar();

            DialogoFactory.MostrarDialogoConfirma($"Arquivo {arq.ObterCaminhoCompleto()} gerado com sucesso.", false, HorizontalAlignment.Center);

            // Navigation back happens only after the confirmation dialog call returns.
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
