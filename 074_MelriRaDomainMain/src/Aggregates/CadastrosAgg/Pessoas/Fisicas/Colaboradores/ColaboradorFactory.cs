/*
 * Fluent builder for Colaborador subclasses: each Setar method records one value and returns the
 * same factory so calls can chain, and Criar passes the recorded values to the chosen subclass
 * constructor. Values never set stay at their type defaults, such as a zero percentage, which the
 * base constructor accepts. Criar does not reset the fields, so one factory can build several
 * instances from the same settings.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Metas;
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores
{
    public class ColaboradorFactory
    {
        private decimal _percentualComissao;
        private TipoComissao _tipoDeComissao;
        private string _regiaoAtuacao;
        private BaseCalculoComissao _baseCalculoComissao;
        private long _codigoInterno;
        private string _pin;
        private bool _somenteComissaoSubsidiada;
        private Meta _meta;

        public virtual ColaboradorFactory SetarPercentualComissao(decimal percentualComissao)
        {
            _percentualComissao = percentualComissao;
            return this;
        }

        public virtual ColaboradorFactory SetarTipoDeComissao(TipoComissao tipoDeComissao)
        {
            _tipoDeComissao = tipoDeComissao;
            return this;
        }

        public virtual ColaboradorFactory SetarRegiaoAtuacao(string regiaoAtuacao)
        {
            _regiaoAtuacao = regiaoAtuacao;
            return this;
        }

        public virtual ColaboradorFactory SetarPin(string pin)
        {
            _pin = pin;
            return this;
        }
        
        public virtual ColaboradorFactory SetarBaseCalculoComissao(BaseCalculoComissao baseCalculoComissao)
        {
            _baseCalculoComissao = baseCalculoComissao;
            return this;
        }
        
        public virtual ColaboradorFactory SetarCodigoInterno(long codigoInterno)
        {
            _codigoInterno = codigoInterno;
            return this;
        }

        public virtual ColaboradorFactory SetarSomenteComissaoSubsidiada(bool somenteComissaoSubsidiada)
        {
            _somenteComissaoSubsidiada = somenteComissaoSubsidiada;
            return this;
        }

        public virtual ColaboradorFactory SetarMeta(Meta meta)
        {
            _meta = meta;
            return this;
        }

        /// <summary>
        /// Only Vendedor receives the internal code and the subsidised-commission flag; any other T
        /// is built by reflection with the six base arguments, so it needs a public constructor
        /// taking percentage, type, region, base, PIN and goal in that order.
        /// </summary>
        public virtual T Criar<T>() where T : Colaborador
        {
            try
            {
                if (typeof(T) == typeof(Vendedor))
                    return new Vendedor(_percentualComissao, _tipoDeComissao, _regiaoAtuacao, _baseCalculoComissao, _codigoInterno, _pin, _somenteComissaoSubsidiada, _meta) as T;
                else
                    return (T)Activator.CreateInstance(typeof(T), _percentualComissao, _tipoDeComissao, _regiaoAtuacao, _baseCalculoComissao, _pin, _meta);
            }
            catch (Exception ex)
            {
                // Every failure, including validation errors raised inside a constructor, reaches
                // the caller as a plain Exception carrying only the message returned by
                // HelperException, without the original exception type.
                throw new Exception(HelperException.RetornarUltimaMensagemDaException(ex));
            }
        }
    }
}
