/*
 * Builds a Daycoval instruction for three value-based cases: fine, late interest and discount.
 * Each case gets a fixed code of 997, 998 or 999 and a description whose "R$" and "DDMMAA" markers
 * are filled from the value and the date. The parameterless constructor only sets Banco through
 * the generic bank class. The full constructor runs Carregar, which sets Banco to BancoDaycoval,
 * calls the empty Valida, picks the case and finally stores the day count.
 */
using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    public class InstrucaoDaycoval : AbstractInstrucao
    {
        /// <summary>
        /// Construtor da instrução Daycoval
        /// </summary>
        public InstrucaoDaycoval()
        {
            try
            {
                Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Bancos.BcoDaycoval);
            }
            catch (Exception ex)
            {
                // Rethrows with a generic message and keeps the cause as InnerException.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

       
        /// <summary>
        /// Construtor da instrção para o banco Daycoval.
        /// </summary>
        public InstrucaoDaycoval(int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Carregar(codigo, valor, data,nrDias);
        }

        private void Carregar(int idInstrucao, decimal valor, DateTime? data, int nrDias)
        {
            try
            {
                Banco = new BancoDaycoval();
                Valida();

                // Ids outside the three cases fall to the default branch, because the enum cast
                // itself never throws.
                switch ((EnumInstrucoesDaycoval)idInstrucao)
                {
                    case EnumInstrucoesDaycoval.Multa:
                        Codigo = 997;
                        // For a null date "DDMMAA" is replaced by an empty string, because
                        // string.Format writes nothing for a null argument.
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesDaycoval.Multa).Replace("R$", valor.ToString("c2", new CultureInfo("pt-BR")))
                            .Replace("DDMMAA", string.Format("{0:dd/MM/yyyy}", data));
                        break;

                    case EnumInstrucoesDaycoval.JurosDeMora:
                        Codigo = 998;
                        // Here the date first goes through HelperDate.ToDateTimeOrMinValue, and
                        // the value becomes text such as "R$ 12,50" in pt-BR format.
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesDaycoval.JurosDeMora).Replace("DDMMAA", HelperDate.ToDateTimeOrMinValue(data).ToString("dd/MM/yyyy")).Replace("R$", valor.ToString("c2", new CultureInfo("pt-BR")));
                        break;

                    case EnumInstrucoesDaycoval.Desconto:
                        Codigo = 999;
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesDaycoval.Desconto).Replace("DDMMAA", HelperDate.ToDateTimeOrMinValue(data).ToString("dd/MM/yyyy")).Replace("R$", valor.ToString("c2", new CultureInfo("pt-BR")));        
                        break;

                    default:
                        // An unknown id produces code 0 and an empty description; the day-count
                        // line here repeats what the line after the switch does.
                        Codigo = 0;
                        Descricao = "";
                        QuantidadeDias = nrDias;
                        break;
                }

                // Runs for every case, so QuantidadeDias always equals nrDias after loading.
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
                return false;
            }
        }

        /// <summary>
        /// Replaces the base Valida, which throws NotImplementedException, so the call in Carregar
        /// succeeds.
        /// </summary>
        public override void Valida()
        {
            
        }
    }
}
