/*
 * Wraps one fuel dispensing record (IAbastecimento) for display and selection on the point-of-sale
 * screen, and allows selection only after fiscal checks that run only when DadosSistema.IsPaf is
 * true. PodeSelecionar chains the nozzle communication, meter continuity and stock checks with
 * short-circuit &&, so only the first failing check shows its blocking dialog and the later ones,
 * including the repository lookup, are skipped. A change of Selecionado that is let through raises
 * Selecionou. The emitter service decides which communication rule applies and can be replaced
 * later through SetarEmissorService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class AbastecimentoViewModel : BindableBase
    {
        private readonly List<NotificouSituacaoComunicacaoBicoResponse> _semComunicacao;
        private readonly IEnumerable<QuebraContinuidadeEncerranteResponse> _quebrasContinuidadeEncerrante;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly PerdaComunicacaoTotal _perdaComunicacaoTotal;
        private IEmissorService _emissorService;

        public AbastecimentoViewModel(IAbastecimento abastecimento, List<NotificouSituacaoComunicacaoBicoResponse> semComunicacao, IEnumerable<QuebraContinuidadeEncerranteResponse> quebrasContinuidadeEncerrante, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, PerdaComunicacaoTotal perdaComunicacaoTotal, IEmissorService emissorService, IEnumerable<Pessoa> frentistas)
        {
            _semComunicacao = semComunicacao;
            _quebrasContinuidadeEncerrante = quebrasContinuidadeEncerrante;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _perdaComunicacaoTotal = perdaComunicacaoTotal;
            _emissorService = emissorService;
            Abastecimento = abastecimento;

            // Every entry in frentistas must be a Fisica with a Frentista, since the lookup casts
            // and dereferences each one until a code matches Abastecimento.Frentista.
            var frentista = frentistas
                .FirstOrDefault(x => ((Fisica) x).Frentista.Codigo == Abastecimento.Frentista)?.Nome;

            // No match, an empty list or an empty name all produce the label Frentista não
            // informado.
            Abastecimento.PreencherNomeFrensita(String.IsNullOrEmpty(frentista) ? $"Frentista não informado": $"Frentista: {frentista}");

            VisivelNaTela = true;
        }

        public event EventHandler Selecionou;

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set
            {
                // A rejected change returns without calling SetProperty, so the old value stays
                // and Selecionou is not raised.
                if (!PodeSelecionar())
                {
                    return;
                }

                // OnSelecionou is the change callback, so it fires only when the stored value
                // actually changes.
                SetProperty(() => Selecionado, value, OnSelecionou);
            }
        }

        public bool VisivelNaTela
        {
            get { return GetProperty(() => VisivelNaTela); }
            protected set { SetProperty(() => VisivelNaTela, value); }
        }

        public bool PodeSelecionar()
        {
            // Outside PAF mode selection is always allowed and no dialog appears.
            return !DadosSistema.IsPaf || (VerificarBicoSemComunicacao() && VerificarQuebraContinuidadeEncerrante() && VerificarEstoque());
        }

        private bool VerificarBicoSemComunicacao()
        {
            // With a manual note emitter this passes when the nozzle is listed in _semComunicacao
            // or the ECF service is not ready; otherwise it passes when a total loss was recorded
            // or the nozzle is absent from the list. Example: other emitter, no total loss, nozzle
            // 4 listed gives false and the dialog.
            var possuiBicoSemComunicacao = _emissorService is INotaManualService
                ? _semComunicacao.Any(x => x.BicoNoSoftware == Abastecimento.NumeroDoBicoNoSoftware) || !_emissorService.To<NotaManualService>().EcfServicePronto
                : _perdaComunicacaoTotal.IsNotNull() || _semComunicacao.All(x => x.BicoNoSoftware != Abastecimento.NumeroDoBicoNoSoftware);

            if (!possuiBicoSemComunicacao)
            {
                DialogoFactory.MostrarDialogoConfirma("É vedado a emissão de cupom fiscal referente a abastecimento de bico sem comunicação!", false, HorizontalAlignment.Center);
            }

            return possuiBicoSemComunicacao;
        }

        private bool VerificarQuebraContinuidadeEncerrante()
        {
            // Any break recorded for this IdBico blocks the cupom; an empty sequence passes.
            var existeQuebraContinuidadeEncerrante = _quebrasContinuidadeEncerrante.Any(x => x.IdBico == Abastecimento.IdBico);

            if (existeQuebraContinuidadeEncerrante)
            {
                DialogoFactory.MostrarDialogoConfirma("É vedado a emissão de cupom fiscal referente a abastecimento de bico com quebra de continuidade do encerrante!", false, HorizontalAlignment.Center);
            }

            return !existeQuebraContinuidadeEncerrante;
        }

        private bool VerificarEstoque()
        {
            // The product is loaded again on every call and read as ProdutoEmpresa, whose Estoque
            // both following checks use.
            var produto = _produtoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(Abastecimento.IdProduto)) as ProdutoEmpresa;

            return VerificarTemEstoque(produto) && VerificarCapacidadeDoTanque(produto);
        }

        private bool VerificarTemEstoque(ProdutoEmpresa produtoEmpresa)
        {
            // When the record already reports stock, the product's quantity is not consulted for
            // this check.
            if (Abastecimento.TemEstoque)
            {
                return Abastecimento.TemEstoque;
            }

            // Zero or negative stock fails and shows the dialog.
            var temQuantidadeDisponivel = produtoEmpresa.Estoque.Quantidade > 0;

            if (!temQuantidadeDisponivel)
            {
                DialogoFactory.MostrarDialogoConfirma("É vedado a emissão de cupom fiscal referente a abastecimento sem quantidade suficiente em estoque!", false, HorizontalAlignment.Center);
            }

            return temQuantidadeDisponivel;
        }

        private bool VerificarCapacidadeDoTanque(ProdutoEmpresa produtoEmpresa)
        {
            // Runs even when TemEstoque short-circuited the previous check. Stock 4000 or 5000
            // against capacity 5000 passes; 6000 fails with the dialog.
            var quantidadeMenorQueCapacidadeDoTanque = produtoEmpresa.Estoque.Quantidade <= Abastecimento.CapacidadeDoTanque;

            if (!quantidadeMenorQueCapacidadeDoTanque)
            {
                DialogoFactory.MostrarDialogoConfirma("É vedado a emissão de cupom fiscal referente a tanque com quantidade superior a capacidade de armazenamento!", false, HorizontalAlignment.Center);
            }

            return quantidadeMenorQueCapacidadeDoTanque;
        }

        public IAbastecimento Abastecimento { get; }

        public void Selecionar()
        {
            if (PodeSelecionar())
            {
                // The Selecionado setter runs PodeSelecionar again before storing, so the checks
                // run twice on a successful toggle.
                Selecionado = !Selecionado;
            }
        }

        public void MostrarNaTela()
        {
            VisivelNaTela = true;
        }

        public void EsconderDaTela()
        {
            VisivelNaTela = false;
        }

        protected virtual void OnSelecionou()
        {
            Selecionou?.Invoke(this, EventArgs.Empty);
        }

        public void SetarEmissorService(IEmissorService emissorService)
        {
            // Later calls to VerificarBicoSemComunicacao pick their rule from this service.
            _emissorService = emissorService;
        }
    }
}
