/*
 * Picks a bank-specific instruction object by bank code and then acts as a pass-through to it.
 * Each constructor calls one overload of InstanciaInstrucao, whose switch either builds the
 * matching class into _iInstrucao or throws for an unknown code. The full overload also hands the
 * instruction code, value, date and day count to that class, which works out Codigo and Descricao
 * itself. The overridden properties read from that inner object, and for Banco, Codigo and
 * Descricao they also write to it. Any failure while building surfaces as an Exception with a
 * fixed message prefix and the original error as InnerException.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// Classe que instancia a classe de instrução para o seu respectivo banco.
    /// </summary>
    public class Instrucao : AbstractInstrucao
    {
        /// <summary>
        /// Inner instruction that every overridden property forwards to; once a constructor returns
        /// normally it is not null, since each switch branch either assigns it or throws.
        /// </summary>
        private IInstrucao _iInstrucao;

        /// <summary>
        /// Inicializa o objeto instrução de acordo com o banco escolhido.
        /// </summary>
        public Instrucao(int codigoBanco)
        {
            // The chosen class is built with its parameterless constructor, which in the classes
            // shown only sets Banco, so Codigo and Descricao keep their defaults until they are
            // assigned.
            InstanciaInstrucao(codigoBanco);
        }

        /// <summary>
        /// Not every argument reaches every bank: boleto goes only to HSBC, percentualMulta only to
        /// Banrisul and tipoArquivo only to Banco do Brasil, while the other banks never receive
        /// them.
        /// </summary>
        public Instrucao(Boleto boleto, int codigoBanco, int codigoInstrucao, decimal valor, DateTime? data, int numeroDias = 0, decimal percentualMulta = 0.0m, Enum.TipoArquivo tipoArquivo = Enum.TipoArquivo.Outro)
        {
            InstanciaInstrucao(boleto, codigoBanco, codigoInstrucao, valor, data, numeroDias, percentualMulta, tipoArquivo);
        }

        private void InstanciaInstrucao(int codigoBanco)
        {
            try
            {
                // Each case maps one bank code to its instruction class; a new bank needs a case
                // here and in the overload below, or it throws from the default branch.
                switch (codigoBanco)
                {
                    case Bancos.Itau:
                        _iInstrucao = new InstrucaoItau();
                        break;

                    case Bancos.Hsbc:
                        _iInstrucao = new InstrucaoHsbc();
                        break;

                    case Bancos.Bradesco:
                        _iInstrucao = new InstrucaoBradesco();
                        break;

                    case Bancos.BancoDoBrasil:
                        _iInstrucao = new InstrucaoBancoBrasil();
                        break;

                    case Bancos.CaixaEconomica:
                        _iInstrucao = new InstrucaoCaixa();
                        break;

                    case Bancos.Banrisul:
                        _iInstrucao = new InstrucaoBanrisul();
                        break;

                    // Three Santander codes share one instruction class, so they get identical
                    // instruction codes and descriptions.
                    case Bancos.Santander:
                    case Bancos.SantanderMaringa:
                    case Bancos.SantanderArgentina:
                        _iInstrucao = new InstrucaoSantander();
                        break;

                    case Bancos.Sicoob:
                        _iInstrucao = new InstrucaoSicoob();
                        break;

                    case Bancos.Sicredi:
                        _iInstrucao = new InstrucaoSicredi();
                        break;

                    case Bancos.Unicred:
                        _iInstrucao = new InstrucaoUnicred();
                        break;


                    case Bancos.BancoDoNordeste:
                        _iInstrucao = new InstrucaoNordeste();
                        break;

                    case Bancos.BancoDoEstadoDeSergipe:
                        _iInstrucao = new InstrucaoBanese();
                        break;
                    case Bancos.BcoCresol:
                        _iInstrucao = new InstrucaoCresol();
                        break;
                    case Bancos.BcoIntermedium:
                        _iInstrucao = new InstrucaoIntermedium();
                        break;

                    case Bancos.BancoSafra:
                        _iInstrucao = new InstrucaoSafra();
                        break;

                    case Bancos.BancoAilos:
                        _iInstrucao = new InstrucaoAilos();
                        break;
					case Bancos.BTGPactual:
                        _iInstrucao = new InstrucaoBtg();
                        break;
                    case Bancos.BcoDaycoval:
                        _iInstrucao = new InstrucaoDaycoval();
                        break;
                    case Bancos.BcoCredisis:
                        _iInstrucao = new InstrucaoCredisis();
                        break;



                    // Unknown codes end here, and the catch below rewraps this exception too, so
                    // for code 12345 the caller sees "Erro durante a execução da transação.
                    // Instrução de cobrança não implementada para o banco: 12345".
                    default:
                        throw new Exception("Instrução de cobrança não implementada para o banco: " + codigoBanco);
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by the bank class constructors are caught here as well, so the
                // caller gets a plain Exception with the original kept as InnerException.
                throw new Exception("Erro durante a execução da transação. " + ex.Message, ex);
            }
        }

        /// <summary>
        /// The file type arrives here as tipoCobranca; the constructor always passes it, so this
        /// default value is never used.
        /// </summary>
        private void InstanciaInstrucao(Boleto boleto, int codigoBanco, int codigoInstrucao, decimal valor, DateTime? data, int numeroDias, decimal percentualMulta, Enum.TipoArquivo tipoCobranca = Enum.TipoArquivo.Outro)
        {
            try
            {
                switch (codigoBanco)
                {
                    case Bancos.Itau:
                        // Itaú takes the date before the value, unlike most of the other classes,
                        // so argument order has to be checked per constructor.
                        _iInstrucao = new InstrucaoItau(codigoInstrucao, data, valor, numeroDias);
                        break;

                    case Bancos.Hsbc:
                        // Only HSBC receives the boleto itself.
                        _iInstrucao = new InstrucaoHsbc(boleto, codigoInstrucao, valor, data, numeroDias);
                        break;

                    case Bancos.Bradesco:
                        _iInstrucao = new InstrucaoBradesco(codigoInstrucao, valor, data, numeroDias);
                        break;

                    case Bancos.BancoDoBrasil:
                        // Banco do Brasil is the only class given the file type, and it comes
                        // before the day count.
                        _iInstrucao = new InstrucaoBancoBrasil(codigoInstrucao, valor, data, tipoCobranca, numeroDias);
                        break;

                    case Bancos.CaixaEconomica:
                        _iInstrucao = new InstrucaoCaixa(codigoInstrucao, valor, data, numeroDias);
                        break;

                    case Bancos.Banrisul:
                        // Banrisul is the only bank that also takes the fine percentage.
                        _iInstrucao = new InstrucaoBanrisul(codigoInstrucao, valor, data, numeroDias, percentualMulta);
                        break;                        
                    case Bancos.Santander:
                    case Bancos.SantanderMaringa:
                    case Bancos.SantanderArgentina:
                        _iInstrucao = new InstrucaoSantander(codigoInstrucao, valor, data, numeroDias);
                        break;
                    case Bancos.Sicoob:
                        _iInstrucao = new InstrucaoSicoob(codigoInstrucao, valor, data, numeroDias);
                        break;
                    case Bancos.Sicredi:
                        _iInstrucao = new InstrucaoSicredi(codigoInstrucao, valor, data, numeroDias);
                        break;
                    case Bancos.Unicred:
                        _iInstrucao = new InstrucaoUnicred(codigoInstrucao, valor, data, numeroDias);
                        break;

                    case Bancos.BancoDoNordeste:
                        _iInstrucao = new InstrucaoNordeste(codigoInstrucao, valor, data, numeroDias);
                        break;

                    case Bancos.BancoDoEstadoDeSergipe:
                        _iInstrucao = new InstrucaoBanese(codigoInstrucao, valor, data, numeroDias);
                        break;

                    case Bancos.BcoCresol:
                        _iInstrucao = new InstrucaoCresol(codigoInstrucao, valor, data, numeroDias);
                        break;

                    case Bancos.BcoIntermedium:
                        // Intermedium gets 0 instead of numeroDias, so its QuantidadeDias is 0
                        // whatever the caller passes.
                        _iInstrucao = new InstrucaoIntermedium(codigoInstrucao, valor, data, 0);
                        break;

                    case Bancos.BancoSafra:
                        _iInstrucao = new InstrucaoSafra(codigoInstrucao, valor, data, numeroDias);
                        break;

                    case Bancos.BancoAilos:
                        _iInstrucao = new InstrucaoAilos(codigoInstrucao, valor, data, numeroDias);
                        break;

					case Bancos.BTGPactual:
                        _iInstrucao = new InstrucaoBtg(codigoInstrucao, valor, data, numeroDias);
                        break;
                    case Bancos.BcoDaycoval:
                        _iInstrucao = new InstrucaoDaycoval(codigoInstrucao, valor, data, numeroDias);
                        break;
                    case Bancos.BcoCredisis:
                        _iInstrucao = new InstrucaoCredisis(codigoInstrucao, valor, data, numeroDias);
                        break;
                    // Gives the same unknown-bank message as the other overload, and the catch
                    // below rewraps it the same way.
                    default:
                        throw new Exception("Instrução de cobrança não implementada para o banco: " + codigoBanco);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro durante a execução da transação. " + ex.Message, ex);
            }
        }

        public override MelriRa.Infrastructure.Crosscutting.Boleto.Banco.IBanco Banco
        {
            // Banco, Codigo and Descricao read and write straight through to the inner
            // instruction, so a value set on this wrapper is stored on that object.
            get { return _iInstrucao.Banco; }
            set { _iInstrucao.Banco = value; }
        }

        public override int Codigo
        {
            get { return _iInstrucao.Codigo; }
            set { _iInstrucao.Codigo = value; }
        }

        public override string Descricao
        {
            get { return _iInstrucao.Descricao; }
            set { _iInstrucao.Descricao = value; }
        }

        /// <summary>
        /// Only the getter is overridden: reads return the inner instruction's day count, while an
        /// assignment uses the inherited setter and is stored on this wrapper's base class instead.
        /// </summary>
        public override int QuantidadeDias { get { return _iInstrucao.QuantidadeDias; } }

        /// <summary>
        /// Protest status comes entirely from the bank class; each bank class in this document
        /// returns a constant false.
        /// </summary>
        public override bool IsInstrucaoProtesto { get { return _iInstrucao.IsInstrucaoProtesto; } }
    }
}//fim bloco: Namespace - MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
