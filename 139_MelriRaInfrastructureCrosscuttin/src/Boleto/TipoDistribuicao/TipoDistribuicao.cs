/*
 * Picks and wraps a bank-specific distribution-type object from a bank number, a distribution code
 * and a collection solution. Every public constructor funnels into InstanciaTipoDistribuicao. That
 * method switches on the bank number, builds the matching subclass with the distribution code and
 * stores it in a private field. The overridden properties then read and write straight through to
 * that stored object, so this class keeps no values of its own.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Enums;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public class TipoDistribuicao : AbstractTipoDistribuicao
    {
        #region Atributos

        /// <summary>
        /// Wrapped per-bank object that every property getter and setter below goes through. It is
        /// set only by InstanciaTipoDistribuicao; the internal parameterless constructor leaves it
        /// unassigned.
        /// </summary>
        private ITipoDistribuicao _iTipoDistribuicao;

        #endregion Atributos

        #region Construtores

        internal TipoDistribuicao()
        {
        }
        public TipoDistribuicao(int codigoBanco, TipoSolucao solucao)
        {
            // Passes 0 as the distribution code, leaving the chosen bank class to map 0 through
            // its own switch.
            InstanciaTipoDistribuicao(codigoBanco, 0, solucao);
        }

        public TipoDistribuicao(int codigoBanco, int codigoTipoDistribuicao, TipoSolucao solucao)
        {
            InstanciaTipoDistribuicao(codigoBanco, codigoTipoDistribuicao, solucao);
        }

        /// <summary>
        /// Takes the solution as a plain int and casts it to TipoSolucao. The cast accepts any
        /// number, and the value is only read for bank 104.
        /// </summary>
        public TipoDistribuicao(int codigoBanco, int codigoTipoDistribuicao, int solucaoCef)
        {
            InstanciaTipoDistribuicao(codigoBanco, codigoTipoDistribuicao, (TipoSolucao)solucaoCef);
        }
        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// Setting Banco here sets it on the wrapped object. No constructor in this class assigns
        /// it, so it starts as whatever the wrapped object holds.
        /// </summary>
        public override IBanco Banco
        {
            get { return _iTipoDistribuicao.Banco; }
            set { _iTipoDistribuicao.Banco = value; }
        }

        public override int Codigo
        {
            get { return _iTipoDistribuicao.Codigo; }
            set { _iTipoDistribuicao.Codigo = value; }
        }

        public override string Descricao
        {
            get { return _iTipoDistribuicao.Descricao; }
            set { _iTipoDistribuicao.Descricao = value; }
        }
        #endregion Propriedades

        #region Metodos

        /// <summary>
        /// Both the unknown-bank case and any exception from a bank class constructor are caught
        /// below and rethrown wrapped. For example, bank 999 throws "Tipo de distribuição não
        /// implementado: 999". The caller sees "Erro durante a execução da transação. Tipo de
        /// distribuição não implementado: 999", with the first exception as InnerException.
        /// </summary>
        private void InstanciaTipoDistribuicao(int codigoBanco, int codigoTipoDistribuicao, TipoSolucao solucao)
        {
            try
            {
                switch (codigoBanco)
                {
                    //Banco Brasil
                    case 1:
                        _iTipoDistribuicao = new TipoDistribuicaoBancoBrasil(codigoTipoDistribuicao);
                        break;

                    //Caixa
                    case 104:
                        // Bank 104 is the only case that reads solucao, and only Sigcb and Sicob
                        // are handled, each selecting a different class.
                        switch (solucao)
                        {
                            case TipoSolucao.Sigcb:
                                _iTipoDistribuicao = new TipoDistribuicaoCaixaSigcb(codigoTipoDistribuicao);
                                break;
                            case TipoSolucao.Sicob:
                                _iTipoDistribuicao = new TipoDistribuicaoCaixaSicob(codigoTipoDistribuicao);
                                break;
                        }
                        break;

                    //Sicredi
                    case 748:
                        _iTipoDistribuicao = new TipoDistribuicaoSicredi(codigoTipoDistribuicao);
                        break;

                    //Banrisul
                    case 41:
                        _iTipoDistribuicao = new TipoDistribuicaoBanrisul(codigoTipoDistribuicao);
                        break;

                    //Sicoob
                    case 756:
                        _iTipoDistribuicao = new TipoDistribuicaoSicoob(codigoTipoDistribuicao);
                        break;

                    //Banese
                    case 47:
                        _iTipoDistribuicao = new TipoDistribuicaoBanese(codigoTipoDistribuicao);
                        break;

                    //Safra
                    case 422:
                        _iTipoDistribuicao = new TipoDistribuicaoSafra(codigoTipoDistribuicao);
                        break;

                    //AILOS
                    case 85:
                        _iTipoDistribuicao = new TipoDistribuicaoAilos(codigoTipoDistribuicao);
                        break;

                    // BTG
                    case 208:
                        this._iTipoDistribuicao = new TipoDistribuicaoBtg(codigoTipoDistribuicao);
                        break;

                    //DAYCOVAL
                    case 707:
                        _iTipoDistribuicao = new TipoDistribuicaoDaycoval(codigoTipoDistribuicao);
                        break;

                     //CREDISIS
                    case 97:
                        _iTipoDistribuicao = new TipoDistribuicaoCredisis(codigoTipoDistribuicao);
                        break;

                    default:
                        throw new Exception("Tipo de distribuição não implementado: " + codigoBanco);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro durante a execução da transação. " + ex.Message, ex);
            }
        }

        #endregion Metodos
    }
}
