/*
 * Converts quick-change (AlteracaoRapida) requests between domain objects and DTOs, in both
 * directions. ProjectedAsDto turns a domain object into a result DTO that carries only the field
 * selector of the search field and the target field, plus the origin, error, affected-row count
 * and completion flag. Morfar builds the domain object through fluent factories. It builds one
 * field object for PesquisarPor and one for AlterarPara, and each field object tries every
 * concrete CampoDto subtype with To<T>() and Is<T>(). The target field also receives a juro or a
 * multa from the two private helpers.
 */
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class AlteracaoRapidaProjection
    {
        /// <summary>
        /// Only the Campo selector of each field is copied, so values, juro and multa never reach
        /// the result DTO. A null input yields an AlteracaoRapidaResultadoDtoNull instance rather
        /// than null.
        /// </summary>
        public static AlteracaoRapidaResultadoDto ProjectedAsDto(this AlteracaoRapida obj)
        {
            if (!obj.IsNull())
            {
                return new AlteracaoRapidaResultadoDto
                {
                    Id = obj.Id.ToStringEmptyWhenDefault(),
                    Origem = obj.Origem.RetornarDescricao(),
                    Erro = obj.Erro.ToStringEmptyWhenNull(),
                    AlterarPara = new CampoDto { Campo = obj.CampoAlterar.Campo },
                    PesquisarPor = new CampoDto { Campo = obj.CampoFiltro.Campo },
                    RegistrosAfetados = obj.RegistrosAlterados,
                    Concluido = obj.Concluido
                };
            }
            else return new AlteracaoRapidaResultadoDtoNull();
        }

        /// <summary>
        /// empresaReferencia and nomeUsuario come from the caller, not from the DTO. Every field
        /// value is read through ?. with a fallback, so the fallback applies wherever To&lt;T&gt;()
        /// returns null. Integers and codes fall back to 0, decimals to decimal.Zero, and the bool
        /// value to true, so a non-boolean field still carries ValorBool true. For example, a
        /// PesquisarPor that is a CampoDecimalDto with Valor 12.5 gives ValorDecimal 12.5 and
        /// IsCampoDecimal true, with Codigo and ValorInteiro at 0.
        /// </summary>
        public static AlteracaoRapida Morfar(this AlteracaoRapidaDto dto, string empresaReferencia, string nomeUsuario)
        {
            // The two field builders are not symmetric. The filter field sets a reference list and
            // its IsCampoListaReferencia flag, while the target field sets neither but takes juro
            // and multa instead.
            return FluentFactory<AlteracaoRapidaFactory>.Init()
                .SetarId(dto.Id)
                .SetarOrigem(dto.Origem)
                .SetarCampoFiltroAlteracaoRapida(
                    FluentFactory<CampoAlteracaoRapidaFactory>.Init()
                        .SetarCampoAlteracaoRapida(dto.PesquisarPor.Campo)
                        .SetarInformacao(dto.PesquisarPor.To<CampoTextDto>()?.Informacao)
                        .SetarReferencia(dto.PesquisarPor.To<CampoReferenciaDto>()?.Referencia)
                        .SetarCodigo(dto.PesquisarPor.To<CampoCodigoDescricaoDto>()?.Codigo ?? default)
                        .SetarDescricao(dto.PesquisarPor.To<CampoCodigoDescricaoDto>()?.Descricao)
                        .SetarValorDecimal(dto.PesquisarPor.To<CampoDecimalDto>()?.Valor ?? decimal.Zero)
                        .SetarListaReferencias(dto.PesquisarPor.To<CampoListaReferenciaDto>()?.Referencias)
                        .SetarValorInteiro(dto.PesquisarPor.To<CampoInteiroDto>()?.Valor ?? default)
                        .SetarValorBool(dto.PesquisarPor.To<CampoBooleanDto>()?.Valor ?? true)
                        .SetarIsCampoReferencia(dto.PesquisarPor.Is<CampoReferenciaDto>())
                        .SetarIsCampoTexto(dto.PesquisarPor.Is<CampoTextDto>())
                        .SetarIsCampoCodigoDescricao(dto.PesquisarPor.Is<CampoCodigoDescricaoDto>())
                        .SetarIsCampoListaReferencia(dto.PesquisarPor.Is<CampoListaReferenciaDto>())
                        .SetarIsCampoDecimal(dto.PesquisarPor.Is<CampoDecimalDto>())
                        .SetarIsCampoInteiro(dto.PesquisarPor.Is<CampoInteiroDto>())
                        .SetarIsCampoBool(dto.PesquisarPor.Is<CampoBooleanDto>())
                        .Criar()
                )
                .SetarCampoAlterarAlteracaoRapida(
                    FluentFactory<CampoAlteracaoRapidaFactory>.Init()
                        .SetarCampoAlteracaoRapida(dto.AlterarPara.Campo)
                        .SetarInformacao(dto.AlterarPara.To<CampoTextDto>()?.Informacao)
                        .SetarReferencia(dto.AlterarPara.To<CampoReferenciaDto>()?.Referencia)
                        .SetarCodigo(dto.AlterarPara.To<CampoCodigoDescricaoDto>()?.Codigo ?? default)
                        .SetarDescricao(dto.AlterarPara.To<CampoCodigoDescricaoDto>()?.Descricao)
                        .SetarValorDecimal(dto.AlterarPara.To<CampoDecimalDto>()?.Valor ?? decimal.Zero)
                        .SetarValorInteiro(dto.AlterarPara.To<CampoInteiroDto>()?.Valor ?? default)
                        .SetarValorBool(dto.AlterarPara.To<CampoBooleanDto>()?.Valor ?? true)
                        .SetarValorJuro(MorfarJuro(dto.AlterarPara))
                        .SetarValorMulta(MorfarMulta(dto.AlterarPara))
                        .SetarIsCampoReferencia(dto.AlterarPara.Is<CampoReferenciaDto>())
                        .SetarIsCampoTexto(dto.AlterarPara.Is<CampoTextDto>())
                        .SetarIsCampoCodigoDescricao(dto.AlterarPara.Is<CampoCodigoDescricaoDto>())
                        .SetarIsCampoDecimal(dto.AlterarPara.Is<CampoDecimalDto>())
                        .SetarIsCampoInteiro(dto.AlterarPara.Is<CampoInteiroDto>())
                        .SetarIsCampoBool(dto.AlterarPara.Is<CampoBooleanDto>())
                        .Criar()
                )
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarIdsProdutosServicosSelecionados(dto.IdsProdutosServicosSelecionados)
                .SetarNomeUsuario(nomeUsuario)
                .Criar();
        }

        private static Multa MorfarMulta(this CampoDto campoDto)
        {
            // `as` gives null for a null input and for any other CampoDto subtype, so the IsNull
            // check below covers both cases.
            var campoMultaJuros = campoDto as CampoJuroMultaDto;
            // The multa is built only for the daily-fine percentage option. MorfarJuro gates on a
            // different option, so one target field can never get both a juro and a multa.
            if (campoMultaJuros.IsNull() || campoMultaJuros.Campo != CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.AlterarListaServicos_MultaDiaria_Percentual)
                return null;

            // Percentual and DiasCarencia are copied unchanged from the DTO.
            return FluentFactory<Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas.MultaFactory>.Init()
                .SetarPercentual(campoMultaJuros.Percentual)
                .SetarDiasCarencia(campoMultaJuros.DiasCarencia)
                .Criar();
        }

        private static Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros.IJuro MorfarJuro(this CampoDto campoDto)
        {
            var campoMultaJuros = campoDto as CampoJuroMultaDto;
            // Same gate as MorfarMulta, but keyed on the daily-interest percentage option, so any
            // other option leaves the juro null.
            if (campoMultaJuros.IsNull() || campoMultaJuros.Campo != CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.AlterarListaServicos_JurosDiario_Percentual)
                return null;

            // Unlike the multa, the juro also takes the calculation type from the DTO.
            return FluentFactory<Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros.JuroFactory>.Init()
                .SetarPercentual(campoMultaJuros.Percentual)
                .SetarDiasCarencia(campoMultaJuros.DiasCarencia)
                .SetarTipo(campoMultaJuros.TipoCalculo)
                .Criar();
        }
    }
}
