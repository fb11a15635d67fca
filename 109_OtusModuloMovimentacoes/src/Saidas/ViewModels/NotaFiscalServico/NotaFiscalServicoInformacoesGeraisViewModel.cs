/*
 * Specializes MovimentacoesReferenciadaViewModel for service invoices without adding behaviour.
 * The form's DTO, its import callback and its DAV-OS validation callback go straight to the base.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using System;
using System.Collections.Generic;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalServico
{
    public class NotaFiscalServicoInformacoesGeraisViewModel : MovimentacoesReferenciadaViewModel
    {
        public NotaFiscalServicoInformacoesGeraisViewModel(MovimentacaoDto dto, Action<IEnumerable<MovimentacaoBaseDto>> referenciarMovimentacoes, Action<IEnumerable<MovimentacaoBaseDto>> validarMovimentacoesSelecionadasParaReferenciar)
            : base(dto, referenciarMovimentacoes, validarMovimentacoesSelecionadasParaReferenciar)
        {
        }
    }
}
