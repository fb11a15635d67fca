/*
 * Builds a Credisis collection instruction, turning an instruction id into a fixed bank code and a
 * description text. The parameterless constructor only sets Banco through the generic bank class.
 * The full constructor calls Carregar, which sets Banco to BancoCredisis, runs the empty Valida,
 * fills Codigo and Descricao from the enum case and then sets QuantidadeDias. Descriptions come
 * from the enum text, with its markers replaced by the day count, the value or the date.
 */
using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    public class InstrucaoCredisis : AbstractInstrucao
    {
        /// <summary>
        /// Construtor da instrução Credisis
        /// </summary>
        public InstrucaoCredisis()
        {
            try
            {
                Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Bancos.BcoCredisis);
            }
            catch (Exception ex)
            {
                // Any failure while building the bank object is rethrown with a generic message
                // and the original error as InnerException.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

       
        /// <summary>
        /// Construtor da instrção para o banco Credisis.
        /// </summary>
        public InstrucaoCredisis(int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Carregar(codigo, valor, data,nrDias);
        }

        private void Carregar(int idInstrucao, decimal valor, DateTime? data, int nrDias)
        {
            try
            {
                Banco = new BancoCredisis();
                Valida();

                // Casting an int to the enum never fails, so an id with no case here reaches the
                // default branch instead of throwing.
                switch ((EnumInstrucoesCredisis)idInstrucao)
                {
                    case EnumInstrucoesCredisis.NaoProtestar:
                        Codigo = 3;
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesCredisis.NaoProtestar);
                        QuantidadeDias = nrDias;
                        break;

                    case EnumInstrucoesCredisis.ProtestarDiasCorridos:
                        Codigo = 99;
                        // The "XX" marker becomes the day count in invariant-culture digits, so 10
                        // days gives "10".
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesCredisis.ProtestarDiasCorridos).Replace("XX", nrDias.ToString(CultureInfo.InvariantCulture));
                        QuantidadeDias = nrDias;
                        break;

                    case EnumInstrucoesCredisis.Multa:
                        Codigo = 997;
                        // "R$" is replaced by the value in Brazilian currency format, so 12.5
                        // becomes "R$ 12,50"; for a null date string.Format writes an empty string
                        // in place of "DDMMAA".
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesCredisis.Multa).Replace("R$", valor.ToString("c2", new CultureInfo("pt-BR")))
                            .Replace("DDMMAA", string.Format("{0:dd/MM/yyyy}", data));
                        break;

                    case EnumInstrucoesCredisis.JurosDeMora:
                        Codigo = 998;
                        // Unlike the fine case, the date goes through
                        // HelperDate.ToDateTimeOrMinValue before formatting, and the date is
                        // replaced before the value.
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesCredisis.JurosDeMora).Replace("DDMMAA", HelperDate.ToDateTimeOrMinValue(data).ToString("dd/MM/yyyy")).Replace("R$", valor.ToString("c2", new CultureInfo("pt-BR")));
                        break;

                    case EnumInstrucoesCredisis.Desconto:
                        Codigo = 999;
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesCredisis.Desconto).Replace("DDMMAA", HelperDate.ToDateTimeOrMinValue(data).ToString("dd/MM/yyyy")).Replace("R$", valor.ToString("c2", new CultureInfo("pt-BR")));        
                        break;

                    default:
                        // An unknown id gives code 0 and an empty description rather than an
                        // error.
                        Codigo = 0;
                        Descricao = "";
                        QuantidadeDias = nrDias;
                        break;
                }

                // Runs after every branch, so every case, the value-based ones included, ends with
                // QuantidadeDias equal to nrDias.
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
            get
            {
                // Returns false for every id, ProtestarDiasCorridos included.
                return false;
            }
        }

        /// <summary>
        /// Overrides the base Valida, which throws NotImplementedException; without this override
        /// the Valida call in Carregar would make every load fail.
        /// </summary>
        public override void Valida()
        {
            
        }
    }
}
