/*
 * Presents a purchase quotation (CotacaoDto) as an editable main view model. ProjectedAsViewModel
 * copies the DTO into change-notifying properties and fills display defaults for a missing
 * response deadline and a missing situation. AtualizarDto writes back only the active flag,
 * description, deadline and note before delegating to the base. Status flags, counts and generated
 * orders are read straight from the DTO, so they follow the DTO rather than local edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models.DadosSistema;

namespace Otus.Modulo.Cotacoes.ViewModels
{
    public class CotacaoViewModel : ViewModelAtivoBase<CotacaoDto>, IViewModelPrincipal
    {
        #region Construtores

        public CotacaoViewModel()
        {
        }

        public CotacaoViewModel(CotacaoDto dto) : base(dto)
        {
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Validation fails for null, empty or whitespace-only text, since AllowEmptyStrings is
        /// false.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao { get => GetProperty(() => Descricao); set => SetProperty(() => Descricao, value); }

        public long Numero { get => GetProperty(() => Numero); set => SetProperty(() => Numero, value); }

        public DateTime DataHoraEmissao { get => GetProperty(() => DataHoraEmissao); set => SetProperty(() => DataHoraEmissao, value); }

        public DateTime DataLimiteResposta { get => GetProperty(() => DataLimiteResposta); set => SetProperty(() => DataLimiteResposta, value); }

        public string Observacao { get => GetProperty(() => Observacao); set => SetProperty(() => Observacao, value); }

        public string DescricaoSituacao { get => GetProperty(() => DescricaoSituacao); set => SetProperty(() => DescricaoSituacao, value); }

        /// <summary>
        /// Yields null rather than throwing when DescricaoSituacao is null.
        /// </summary>
        public string DescricaoSituacaoUpperCase => DescricaoSituacao?.ToUpper();

        public string CorSituacao { get => GetProperty(() => CorSituacao); set => SetProperty(() => CorSituacao, value); }

        public int QuantidadeRespondidos { get => GetProperty(() => QuantidadeRespondidos); set => SetProperty(() => QuantidadeRespondidos, value); }

        public bool PrazoEncerrado { get => GetProperty(() => PrazoEncerrado); set => SetProperty(() => PrazoEncerrado, value); }

        public bool EmAndamento => Dto.EmAndamento;

        public bool RecebeProposta => Dto.RecebeProposta;

        public bool Concluida => Dto.Concluida;

        public bool PossuiItemLivre => Dto.PossuiItemLivre;

        /// <summary>
        /// A null item list counts as zero; QuantidadeFornecedores treats a null participant list
        /// the same way.
        /// </summary>
        public int QuantidadeItens => Dto.Itens?.Count() ?? 0;

        public int QuantidadeFornecedores => Dto.Participantes?.Count() ?? 0;

        /// <summary>
        /// For example, 2 responses among 5 participants gives "2 de 5 responderam".
        /// </summary>
        public string ResumoRespostas => $"{QuantidadeRespondidos} de {QuantidadeFornecedores} responderam";

        public IEnumerable<PedidoCompraGeradoDto> PedidosCompraGerados => Dto.PedidosCompraGerados;

        /// <summary>
        /// False both when the list is null and when it is empty.
        /// </summary>
        public bool PossuiPedidosGerados => Dto.PedidosCompraGerados != null && Dto.PedidosCompraGerados.Any();

        #endregion

        #region Métodos

        /// <summary>
        /// Refreshes every stored property from Dto; the derived properties need no copy because
        /// they read Dto on each access.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Numero = Dto.Numero;
            Descricao = Dto.Descricao;
            DataHoraEmissao = Dto.DataHoraEmissao;
            var diasValidadePadraoCotacao = ConfiguracaoDto.Entrada.DiasValidadePadraoCotacao.Valor;
            // A deadline still at DateTime's default becomes now plus the configured default
            // validity, or 7 days when that setting is zero or negative. A setting of 15 gives now
            // + 15, and a setting of 0 gives now + 7.
            DataLimiteResposta = Dto.DataLimiteResposta == default(DateTime) ? DateTime.Now.AddDays(diasValidadePadraoCotacao > 0 ? diasValidadePadraoCotacao : 7) : Dto.DataLimiteResposta;
            Observacao = Dto.Observacao;
            // A missing situation shows an empty description in black (#000000) instead of
            // failing.
            DescricaoSituacao = Dto.Situacao == null ? string.Empty : Dto.Situacao.Descricao;
            CorSituacao = Dto.Situacao == null ? "#000000" : Dto.Situacao.Cor;
            QuantidadeRespondidos = Dto.QuantidadeRespondidos;
            PrazoEncerrado = Dto.PrazoEncerrado;
        }

        /// <summary>
        /// Copies back only the editable fields; number, issue date, situation and counts flow one
        /// way, from the DTO to the view.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var tmp = dto as CotacaoDto;
            // A DTO of any other type is left untouched, and the base update is skipped as well.
            if (tmp == null)
            {
                return;
            }

            tmp.Ativo = Ativo;
            tmp.Descricao = Descricao;
            tmp.DataLimiteResposta = DataLimiteResposta;
            tmp.Observacao = Observacao;
            base.AtualizarDto(ref tmp);
        }

        /// <summary>
        /// The form is built over the current Dto, so unsaved property edits reach it only after
        /// AtualizarDto.
        /// </summary>
        public IFormulario CriarFormulario() => new CotacaoFormulario(Dto);
        public string ToTituloLista() => "Cotações de compra";

        public string ToTituloFicha() => "Cotação de compra";

        #endregion
    }
}
