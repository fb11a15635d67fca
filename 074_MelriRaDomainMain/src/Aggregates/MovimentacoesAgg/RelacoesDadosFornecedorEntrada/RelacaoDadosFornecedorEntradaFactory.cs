/*
 * Fluent builder that gathers the supplier's tax situation and CFOP, the entry tax situation and
 * the entry fiscal operation, then creates a RelacaoDadosFornecedorEntrada from them. Each Setar
 * method stores one value in a private field and returns the same instance, so calls can be
 * chained in any order before Criar. A field never set reaches the constructor as null.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Infrastructure.Crosscutting.Attribute.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesDadosFornecedorEntrada
{
    public class RelacaoDadosFornecedorEntradaFactory : FactoryEntityBase<RelacaoDadosFornecedorEntradaFactory>
    {
        private Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.ISituacaoTributaria
            _situacaoTributariaFornecedor;

        private Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP.CFOP
            _cfopFornecedor;

        private Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.ISituacaoTributaria
            _situacaoTributariaEntrada;

        private OperacaoFiscal
            _operacaoFiscalEntrada;

        public virtual RelacaoDadosFornecedorEntradaFactory SetarCodigoSituacaoTributariaFornecedor(int codigoSituacaoTributariaFornecedor)
        {
            // The numeric code is looked up through SituacaoTributariaValueObjectService and cast
            // to ISituacaoTributaria, and a result of another type makes the cast throw.
            _situacaoTributariaFornecedor =
                (Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.ISituacaoTributaria)
                Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.SituacaoTributariaValueObjectService.ObterPorCodigo(codigoSituacaoTributariaFornecedor);

            return this;
        }

        public virtual RelacaoDadosFornecedorEntradaFactory SetarCfopFornecedor(int codigoCfopFornecedor)
        {
            // This uses the same lookup pattern for the supplier CFOP, cast to the concrete CFOP
            // type.
            _cfopFornecedor =
                (Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP.CFOP)
                Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP.CFOPValueObjectService.ObterPorCodigo(codigoCfopFornecedor);

            return this;
        }

        public virtual RelacaoDadosFornecedorEntradaFactory SetarCodigoSituacaoTributariaEntrada(int codigoSituacaoTributariaEntrada)
        {
            // This uses the same service as the supplier situation but writes the entry field, so
            // the two codes are kept apart.
            _situacaoTributariaEntrada =
                (Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.ISituacaoTributaria)
                Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.SituacaoTributariaValueObjectService.ObterPorCodigo(codigoSituacaoTributariaEntrada);

            return this;
        }

        public virtual RelacaoDadosFornecedorEntradaFactory SetarOperacaoFiscalEntrada(OperacaoFiscal operacaoFiscal)
        {
            // The reference is stored as given, with no lookup.
            _operacaoFiscalEntrada = operacaoFiscal;

            return this;
        }

        public virtual RelacaoDadosFornecedorEntrada Criar()
        {
            // Ativo, Versao and Id come from FactoryEntityBase and follow the four gathered
            // values. Calling Criar again builds a new instance from the same fields.
            return new RelacaoDadosFornecedorEntrada(_situacaoTributariaFornecedor,
                _cfopFornecedor, _situacaoTributariaEntrada, _operacaoFiscalEntrada, Ativo, Versao, Id);
        }


    }
}
