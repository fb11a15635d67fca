/*
 * Declares the cheque service contract on top of the company-scoped generic CRUD, add, search,
 * update and reference-update contracts. Four state operations each take an AcaoChequeDto with the
 * acting user and synchronously return the resulting ChequeDto. Three listing methods filter by a
 * date range with a consolidado flag.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
    public interface IChequeAppService :
        ICrudEmpresaAppService<ChequeDto>,
        IAdicionarEmpresaAppService<ChequeDto>,
        IPesquisaAtivosEmpresaAppService,
        IPesquisaInativosEmpresaAppService,
        IAtualizarEmpresaAppService<ChequeDto>,
        IReferenciaAtualizarEmpresaAppService<ChequeDto>
    {
        ChequeDto CompensarCheque(AcaoChequeDto acaoChequeDto, IUsuarioIdentity usuarioIdentity);
        ChequeDto DesativarCheque(AcaoChequeDto acaoChequeDto, IUsuarioIdentity usuarioIdentity);
        ChequeDto DevolverCheque(AcaoChequeDto acaoChequeDto, IUsuarioIdentity usuarioIdentity);
        ChequeDto RepassarCheque(AcaoChequeDto acaoChequeDto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Only this listing takes a pessoaReferencia; ObterChequesEmitidos shares the same
        /// situation and date-filter CodigoDescricaoDto parameters without it.
        /// </summary>
        IEnumerable<ChequeDto> ObterChequesRecebidos(string pessoaReferencia, CodigoDescricaoDto situacaoCheque, CodigoDescricaoDto tipoFiltroData, DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ChequeDto> ObterChequesEmitidos(CodigoDescricaoDto situacaoCheque, CodigoDescricaoDto tipoFiltroData, DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes only the date range, the consolidado flag and the identity, with no situation or
        /// date-type filter.
        /// </summary>
        IEnumerable<ChequeDto> ObterResumoCheques(DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity);
    }
}
