/*
 * Builds a Banco do Nordeste instruction, mapping an instruction id to a bank code and a
 * description. Four plain cases carry codes 5, 8, 12 and 15 with the enum text unchanged. Three
 * value cases (fine, late interest and discount) carry codes 997, 998 and 999, with "R$" and
 * "DDMMAA" filled from the value and the date. Carregar sets Banco to BancoNordeste, calls the
 * empty Valida, runs the switch, stores the day count and wraps any error in a generic message.
 * The parameterless constructor only sets Banco through the generic bank class.
 */
using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    public class InstrucaoNordeste : AbstractInstrucao
    {
        /// <summary>
        /// Construtor da instrução Banco do Nordeste
        /// </summary>
        public InstrucaoNordeste()
        {
            try
            {
                Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Bancos.BancoDoNordeste);
            }
            catch (Exception ex)
            {
                // Rethrows with a generic message and keeps the cause as InnerException.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        /// <summary>
        /// Construtor da instrção para o Banco do Nordeste.
        /// </summary>
        public InstrucaoNordeste(int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Carregar(codigo, valor, data, nrDias);
        }

        private void Carregar(int idInstrucao, decimal valor, DateTime? data, int nrDias)
        {
            try
            {
                Banco = new BancoNordeste();
                Valida();

                // The enum cast never throws, so every unrecognized id reaches the default branch.
                switch ((EnumInstrucoesNordeste)idInstrucao)
                {
                    case EnumInstrucoesNordeste.AcatarInstrucoesContidasNoTitulo:
                        // Codes are fixed per case, and the id passed in is never copied into
                        // Codigo.
                        Codigo = 5;
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesNordeste.AcatarInstrucoesContidasNoTitulo);
                        break;

                    case EnumInstrucoesNordeste.NaoCobrarEncargosMoratorios:
                        Codigo = 8;
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesNordeste.NaoCobrarEncargosMoratorios);
                        break;

                    case EnumInstrucoesNordeste.NaoReceberAposVencimento:
                        Codigo = 12;
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesNordeste.NaoReceberAposVencimento);
                        break;

                    case EnumInstrucoesNordeste.AposVencimentoCobrarComissaoDePermanenciaDoBancoDoNordeste:
                        Codigo = 15;
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesNordeste.AposVencimentoCobrarComissaoDePermanenciaDoBancoDoNordeste);
                        break;

                    case EnumInstrucoesNordeste.Multa:
                        Codigo = 997;
                        // A value of 12.5 puts "R$ 12,50" into the text, and a null date makes
                        // string.Format yield an empty string for "DDMMAA".
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesNordeste.Multa).Replace("R$", valor.ToString("c2", new CultureInfo("pt-BR")))
                            .Replace("DDMMAA", string.Format("{0:dd/MM/yyyy}", data));
                        break;

                    case EnumInstrucoesNordeste.JurosDeMora:
                        Codigo = 998;
                        // Here the date passes through HelperDate.ToDateTimeOrMinValue before
                        // formatting, unlike the fine case.
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesNordeste.JurosDeMora).Replace("DDMMAA", HelperDate.ToDateTimeOrMinValue(data).ToString("dd/MM/yyyy")).Replace("R$", valor.ToString("c2", new CultureInfo("pt-BR")));
                        break;

                    case EnumInstrucoesNordeste.Desconto:
                        Codigo = 999;
                        // Uses the same substitutions as late interest but replaces the value
                        // first; the order does not change the result, since neither inserted text
                        // contains the other marker.
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesNordeste.Desconto).Replace("R$", valor.ToString("c2", new CultureInfo("pt-BR")))
                            .Replace("DDMMAA", HelperDate.ToDateTimeOrMinValue(data).ToString("dd/MM/yyyy"));
                        break;

                    default:
                        // Unlike the other banks, an unknown id is not left blank: it falls back
                        // to code 5 with the same description as AcatarInstrucoesContidasNoTitulo.
                        Codigo = 5;
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesNordeste.AcatarInstrucoesContidasNoTitulo);
                        break;
                }

                // Set once after the switch for every case; no branch sets QuantidadeDias itself.
                QuantidadeDias = nrDias;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        /// <summary>
        /// Retorna se a instrução é de protesto.
        /// </summary>
        public override bool IsInstrucaoProtesto
        {
            // A constant false for every id.
            get { return false; }
        }

        /// <summary>
        /// Overrides the base Valida, which throws NotImplementedException, so the call in Carregar
        /// does nothing.
        /// </summary>
        public override void Valida()
        {

        }
    }
}
