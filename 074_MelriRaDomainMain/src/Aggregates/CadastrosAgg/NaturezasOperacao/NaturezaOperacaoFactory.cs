/*
 * Fluent builder that collects operation-nature settings through chained Setar calls and turns
 * them into one entity in Criar. Criar first asks the predefined NaturezasOperacao catalogue for
 * the configured code and returns any match unchanged. Otherwise the entrada and compra flags pick
 * the concrete class. Field values persist between Criar calls, so one builder can produce several
 * entities.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using ObjectId = MongoDB.Bson.ObjectId;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao
{
    public class NaturezaOperacaoFactory : EntityBaseFactory<NaturezaOperacaoFactory>
    {
        private bool _entrada;
        private bool _compra;
        private long _codigo;
        private string _descricao;
        private SimNao _adicionarObservacaoValorAproximadoImposto;
        private TipoBaseNaturezaOperacao _tipoBaseNaturezaOperacao;
        private bool _ativo;

        public NaturezaOperacaoFactory()
        {
            // New builders produce active entities unless SetarAtivo(false) is called.
            _ativo = true;
        }

        public virtual NaturezaOperacaoFactory SetarEntrada(bool isEntrada)
        {
            _entrada = isEntrada;
            return this;
        }

        public virtual NaturezaOperacaoFactory SetarCompra(bool isCompra)
        {
            _compra = isCompra;
            return this;
        }

        public virtual NaturezaOperacaoFactory SetarCodigo(long codigo)
        {
            _codigo = codigo;
            return this;
        }

        public virtual NaturezaOperacaoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual NaturezaOperacaoFactory SetarAdicionarObservacaoValorAproximadoImposto(bool adicionarObservacaoValorAproximadoImposto)
        {
            // Stored as SimNao. Only the Saida branch of Criar reads it.
            _adicionarObservacaoValorAproximadoImposto = adicionarObservacaoValorAproximadoImposto ? SimNao.Sim : SimNao.Nao;
            return this;
        }

        public virtual NaturezaOperacaoFactory SetarAtivo(bool ativo)
        {
            _ativo = ativo;
            return this;
        }

        public virtual NaturezaOperacaoFactory SetarTipoBaseNaturezaOperacao(TipoBaseNaturezaOperacao tipoBaseNaturezaOperacao)
        {
            _tipoBaseNaturezaOperacao = tipoBaseNaturezaOperacao;
            return this;
        }

        public virtual INaturezaOperacao Criar()
        {
            INaturezaOperacao Result;
            // A catalogue hit wins over every other setting: descricao, the flags, tipo, ativo and
            // Id are all ignored for that code.
            if (HelperObject.IsNotNull(Result = MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao.NaturezasOperacao.ObterPorCodigo(_codigo)))
            {
                return Result;
            }

            // Entrada is checked before compra, so SetarEntrada(true).SetarCompra(true) yields a
            // NaturezaOperacaoEntrada.
            if (_entrada)
            {
                return new NaturezaOperacaoEntrada(_codigo, _descricao, _tipoBaseNaturezaOperacao, Id, _ativo);
            }

            if (_compra)
            {
                return new NaturezaOperacaoCompra(_codigo, _descricao, _tipoBaseNaturezaOperacao, Id, _ativo);
            }

            // When both flags are false, which is the default, the result is a Saida. Id is
            // inherited from EntityBaseFactory.
            return new NaturezaOperacaoSaida(_codigo, _descricao, _adicionarObservacaoValorAproximadoImposto, _tipoBaseNaturezaOperacao, Id, _ativo);
        }
    }
}
