/*
 * Fills the guest-stay form from a HospedagemDto and supplies the date, overlap and price helpers
 * the form uses. ProjetarHospedagem rebuilds the room, price-period, daily-rate, status,
 * attachment and combo-box lists, and treats a transient (new) stay differently from a saved one.
 * The global CalcularPrecoPorHoraHospedagem setting decides both the default check-out date and
 * whether PreencherPrecos fills hourly or daily rates. AlterouQuartoSelecionado rebuilds
 * PeriodoPrecos and positions it on the period that covers PrevisaoCheckIn.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    #region [ Imports ]

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
    using MelriRa.Application.Main.Dto.Cadastros.Arquivo;
    using MelriRa.Application.Main.Dto.Cadastros.Agenda;
    using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Model.Agenda;
    using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
    using MelriRa.Infrastructure.Crosscutting.Model.Seguranca;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Projection;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
    using Infraestrutura.ViewModels;
    using Otus.Infraestrutura.Models.DadosSistema;
    using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica;
    using Modulo.Hospedagens.ViewModels.Motivos;
    using Modulo.Hospedagens.ViewModels.MeiosTransporte;
    #endregion

    public partial class PainelFichaHospedagem : UpdateViewBindableBase, IPainel
    {
        #region [ Métodos ]
        public void ProjetarHospedagem(HospedagemDto hospedagemDto)
        {
            HospedagemDto = hospedagemDto;
            FocoQuantidadeHospede = true;

            Titulo = HelperObject.IsNull(hospedagemDto) || HelperObject.Is<HospedagemDtoNull>(hospedagemDto) ? "Inclusão de hospedagem" : $"Edição: Quarto {HospedagemDto?.Quarto}";
            CodigoHospedagem = $"{hospedagemDto.NumeroSequenciaNumeracao}";
            ClientesViewModel = new Lista<HospedesViewModel>();
            ClientesViewModel.Adicionar(hospedagemDto.Hospedes.Select(ObterHospedesViewModel));
            HospedeAdulto = true;

            FocoPessoa = false;

            QuartosLivres = new ObservableCollection<QuartoDisponivel>();
            // For a saved stay the room list holds just its current room, labelled with the
            // integer room number plus the description of the left panel's room grouping whose
            // linked rooms include it.
            if (!hospedagemDto.IsTransient())
            {
                var dadosEsquerda = _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>();
                var agrupamentoQuartoDto = dadosEsquerda.AgrupamentosQuartos.Itens.FirstOrDefault(x => x.QuartosVinculados.Contains(hospedagemDto.Quarto));
                var quarto = new QuartoDisponivel($"{HelperObject.ToInt(hospedagemDto.Quarto)} {agrupamentoQuartoDto.Descricao}", hospedagemDto.Quarto, false);
                quarto.PropertyChanged += ItemPropertyChanged;
                QuartosLivres.Add(quarto);
            }
            // A new stay leaves the list empty, so nothing is selected here; a saved stay's single
            // room is selected at once.
            if (QuartosLivres.Count.Equals(1))
            {
                QuartosLivres.FirstOrDefault().SetarSelecionado(true);
            }
            // DateTime.MinValue marks an unset start date, which then defaults to the current
            // moment.
            DataInicialHospedagem = hospedagemDto.DataInicialHospedagem.Equals(DateTime.MinValue) ? DateTime.Now : hospedagemDto.DataInicialHospedagem;
            DataFinalHospedagem = RetornarDataCheckOut(hospedagemDto);
            PrevisaoCheckIn = hospedagemDto.PrevisaoCheckIn;
            PrevisaoCheckOut = hospedagemDto.PrevisaoCheckOut;

            PeriodoPrecos = new Lista<PeriodoPrecoQuartoDto>();
            if (!hospedagemDto.IsTransient())
            {
                // Price periods are loaded only for saved stays, since a new stay has no room
                // chosen yet.
                PeriodoPrecos.AdicionarSemPosicionar(ObterPeriodoPrecoAgrupamentoQuarto());
            }
            PeriodoPrecos.AlterouItemSelecionadoEvent += PeriodoPrecosOnAlterouItemSelecionadoEvent;

            DiariasViewModel = new Lista<PeriodoPrecoHospedagemViewModel>();
            DiariasViewModel.Adicionar(hospedagemDto.ValoresDiaria.Select(ObterDiariasViewModel));

            Observacao = hospedagemDto.Observacao;
            PlacaVeiculo = hospedagemDto.PlacaVeiculo;
            SituacaoHospedagem = new Lista<SituacaoQuarto>();
            SituacaoHospedagem.Adicionar(SituacoesQuartos.Dados);
            // Statuses with codes 7, 5, 99, 2 and 1 are taken out of the list; FirstOrDefault
            // yields null for any code that is absent.
            SituacaoHospedagem.Remover(SituacaoHospedagem.Itens.FirstOrDefault(x => x.Codigo.Equals(7)));
            SituacaoHospedagem.Remover(SituacaoHospedagem.Itens.FirstOrDefault(x => x.Codigo.Equals(5)));
            SituacaoHospedagem.Remover(SituacaoHospedagem.Itens.FirstOrDefault(x => x.Codigo.Equals(99)));
            SituacaoHospedagem.Remover(SituacaoHospedagem.Itens.FirstOrDefault(x => x.Codigo.Equals(2)));
            SituacaoHospedagem.Remover(SituacaoHospedagem.Itens.FirstOrDefault(x => x.Codigo.Equals(1)));
            // A status code of 0 counts as unset and positions the list on code 3 instead.
            SituacaoHospedagem.Posicionar(x => x.Codigo.Equals(hospedagemDto.SituacaoHospedagem.Codigo.Equals(0) ? 3 : hospedagemDto.SituacaoHospedagem.Codigo));
            _situacaoHospedagem = SituacaoHospedagem.ItemSelecionado.Descricao;
            TotalPrePagamento = hospedagemDto.TotalPrePagamento;

            Cafe = hospedagemDto.Cafe;
            Almoco = hospedagemDto.Almoco;
            Janta = hospedagemDto.Janta;

            // A new stay with a default service configured fetches that service by its reference
            // through the service channel and uses the first result; otherwise the DTO's own
            // service is shown.
            if (HospedagemDto.IsTransient() && !Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.ServicoPadraoHospedagem.Referencia.IsEmpty())
            {
                var servicos = _service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service => service.ObterProdutoServicoEmpresaPorId(new[] { Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.ServicoPadraoHospedagem.Referencia }));
                Servico = servicos.FirstOrDefault();
                InformacaoPesquisa = Servico.ToText ?? string.Empty;
                FocoPessoa = false;
            }
            else
            {
                Servico = hospedagemDto.Servico;
                InformacaoPesquisa = Servico.ToText ?? string.Empty;
                FocoPessoa = false;
            }

            // Deleted attachments are split into images and other files; their view models carry
            // only the file name and formatted creation date, with no content.
            ImagensExcluidas.Adicionar(hospedagemDto.AnexosExluidos.Where(anexo => anexo.IsImage).Select(anexo => new ImagemViewModel(null, anexo.FileName, HelperDate.FormatarData(anexo.DataCriacao, FormatoData.DataHora))));
            Imagens = new Lista<ImagemViewModel>();
            foreach (var imagem in hospedagemDto.Anexos.Where(x => x.IsImage))
            {
                // Stored image bytes are decompressed before being turned into a bitmap for
                // display.
                var anexo = MelriRa.Infrastructure.Crosscutting.Helper.HelperImage.ToBitmapSource(HelperImage.Decompress(imagem.Image));
                Imagens.Adicionar(new ImagemViewModel(anexo, "", HelperDate.FormatarData(imagem.DataCriacao, FormatoData.DataHora)));
            }
            // ObterImagens receives the stay's Id only after the in-memory image attachments have
            // been added.
            ObterImagens(hospedagemDto.Id);

            ArquivosExcluidos.Adicionar(hospedagemDto.AnexosExluidos.Where(anexo => !anexo.IsImage).Select(anexo => new ArquivoViewModel(null, anexo.FileName, null, HelperDate.FormatarData(anexo.DataCriacao, FormatoData.DataHora))));
            Arquivos = new Lista<ArquivoViewModel>();
            foreach (var arquivo in hospedagemDto.Anexos.Where(x => !x.IsImage))
            {
                Arquivos.Adicionar(new ArquivoViewModel(arquivo.Arquivo, "", "", HelperDate.FormatarData(arquivo.DataCriacao, FormatoData.DataHora)));
            }
            ObterArquivos(hospedagemDto.Id);

            AgrupamentoReferencia = hospedagemDto.AgrupamentoReferencia;
            Adultos = hospedagemDto.Adultos;
            Criancas = hospedagemDto.Criancas;
            // New stays start with one guest; saved stays keep their stored count.
            QuantidadeHospedes = !hospedagemDto.IsTransient() ? hospedagemDto.QuantidadeHospedes : 1;
            // Room and price selection is shown only for saved stays.
            ExibirSelecionarQuartoPreco = !hospedagemDto.IsTransient();
            // The guest-entry fields reset to this mask, non-foreigner status, empty gender,
            // disability and race choices, and Brazil as nationality.
            Mascara = "000.000.000-00";
            Estrangeiro = false;
            MotivosViagem = new MotivosViagemViewComboBoxModel(hospedagemDto.MotivoViagem);
            MeiosTransporte = new MeiosTransporteViewComboBoxModel(hospedagemDto.MeioTransporte);
            Generos = new GeneroViewComboBoxModel(new GeneroDtoNull());
            Deficiencias = new DeficienciaViewComboBoxModel(new DeficienciaDtoNull());
            Deficiencias.AlterouItemSelecionadoEvent += DeficienciaOnAlterouItemSelecionadoEvent;
            OpcoesDeficiencias = new OpcoesDeficienciaViewComboBoxModel(new OpcoesDeficienciaDtoNull());
            Racas = new RacasViewComboBoxModel(new RacaDtoNull());
            Nacionalidade = PaisProjection.ProjectedAsDto(new Pais(1058, "Brasil", "BR"));
        }

        /// <summary>
        /// Returns the stored planned check-out when it is set. Otherwise, with daily pricing it
        /// returns the next day at the default check-out time, and with hourly pricing it returns
        /// one hour from now with seconds dropped.
        /// </summary>
        public DateTime RetornarDataCheckOut(HospedagemDto hospedagemDto)
        {
            var ano = DateTime.Now.Year;
            var mes = DateTime.Now.Month;
            var dia = DateTime.Now.Day;
            var hora = DateTime.Now.Hour;
            bool ultimoDiaMes = DateTime.DaysInMonth(ano, mes).Equals(dia);

            if (!hospedagemDto.DataPrevisaoCheckOut.Equals(DateTime.MinValue))
            {
                return hospedagemDto.DataPrevisaoCheckOut;
            }

            // Daily pricing: on the last day of a month the date rolls to the 1st of the next
            // month, and on 31 December to 1 January of the next year.
            if (!ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor)
            {
                return new DateTime(ultimoDiaMes && mes == 12 ? ano + 1 : ano, ultimoDiaMes ? mes == 12 ? 1 : mes + 1 : mes, ultimoDiaMes ? 1 : dia + 1, HorarioPadraoCheckOut.Hour, HorarioPadraoCheckOut.Minute, 0);
            }

            // Hourly pricing: only at 23h does the date advance, and then the hour wraps to 0. For
            // example, 23:40 on the 30th of a 31-day month gives the 31st at 00:40, and 23:40 on
            // 31 December gives 1 January at 00:40.
            return new DateTime(ultimoDiaMes && hora.Equals(23) && mes == 12 ? ano + 1 : ano, ultimoDiaMes && hora.Equals(23) ? mes == 12 ? 1 : mes + 1 : mes, hora.Equals(23) ? ultimoDiaMes ? 1 : dia + 1 : dia, hora + 1 >= 24 ? 0 : hora + 1, DateTime.Now.Minute, 0);
        }

        /// <summary>
        /// Equal start and end dates still allow the availability check.
        /// </summary>
        public bool PodeVerificarDisponibilidadeQuartos()
        {
            return DataInicialHospedagem <= DataFinalHospedagem;
        }

        /// <summary>
        /// Returns true when any of the four comparisons holds. For example, a stored stay of day
        /// 10 to 12 and a new stay of 11 to 13 match the first clause. A new stay of 12 to 14 fails
        /// every clause, because each one uses strict comparison at the shared day 12.
        /// </summary>
        public static bool VerificarPeriodos(DateTime dataInicialCadastrada, DateTime dataFinalCadastrada, DateTime dataInicialNova, DateTime dataFinalNova)
        {
            return (dataInicialCadastrada < dataInicialNova && dataInicialNova < dataFinalCadastrada) || (dataInicialCadastrada < dataFinalNova && dataFinalNova <= dataFinalCadastrada) || (dataInicialNova < dataInicialCadastrada && dataFinalNova > dataFinalCadastrada) || (dataInicialCadastrada < dataFinalNova && dataInicialNova < dataFinalCadastrada);
        }

        /// <summary>
        /// Rebuilds the price periods after a room change, subscribing the handler before items are
        /// added and positioned. Periods are matched with strict bounds, so a period that starts
        /// exactly at PrevisaoCheckIn is not selected.
        /// </summary>
        private void AlterouQuartoSelecionado()
        {
            PeriodoPrecos = new Lista<PeriodoPrecoQuartoDto>();
            PeriodoPrecos.AlterouItemSelecionadoEvent += PeriodoPrecosOnAlterouItemSelecionadoEvent;
            PeriodoPrecos.Adicionar(ObterPeriodoPrecoAgrupamentoQuarto());
            PeriodoPrecos.Posicionar(x => x.DataHoraVigenciaInicial < PrevisaoCheckIn && x.DataHoraVigenciaFinal > PrevisaoCheckIn);
        }

        /// <summary>
        /// Daily rates are always cleared first; the pricing setting then chooses exactly one
        /// filler.
        /// </summary>
        private void PreencherPrecos()
        {
            DiariasViewModel.Limpar();
            if (ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor)
            {
                PreencherPrecoHora();
                return;
            }

            PreencherPrecoDias();
        }
        #endregion
    }
}
