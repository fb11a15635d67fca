/*
 * Builds an Intermedium instruction for fine, late interest and discount, giving codes 997, 998
 * and 999 and a description filled with the pt-BR currency value and the date. Carregar sets Banco
 * to BancoIntermedium, calls the empty Valida, runs the switch and then stores nrDias. The
 * parameterless constructor only sets Banco through the generic bank class. The Instrucao wrapper
 * always passes 0 days here.
 */
using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    public class InstrucaoIntermedium : AbstractInstrucao
    {
        /// <summary>
        /// Construtor da instrução Intermedium
        /// </summary>
        public InstrucaoIntermedium()
        {
            try
            {
                Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Bancos.BcoIntermedium);
            }
            catch (Exception ex)
            {
                // Rethrows with a generic message and keeps the cause as InnerException.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

       
        /// <summary>
        /// Construtor da instrção para o banco Intermedium.
        /// </summary>
        public InstrucaoIntermedium(int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Carregar(codigo, valor, data,nrDias);
        }

        private void Carregar(int idInstrucao, decimal valor, DateTime? data, int nrDias)
        {
            try
            {
                Banco = new BancoIntermedium();
                Valida();

                // There is no default branch, so an unknown id leaves Codigo at 0 and Descricao at
                // null, where the other banks here set an empty string.
                switch ((EnumInstrucoesIntermedium)idInstrucao)
                {
                    case EnumInstrucoesIntermedium.Multa:
                        Codigo = 997;
                        // For a null date string.Format gives an empty string in place of
                        // "DDMMAA".
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesIntermedium.Multa).Replace("R$", valor.ToString("c2", new CultureInfo("pt-BR")))
                            .Replace("DDMMAA", string.Format("{0:dd/MM/yyyy}", data));
                        break;

                    case EnumInstrucoesIntermedium.JurosDeMora:
                        Codigo = 998;
                        // The value becomes text such as "R$ 12,50", and the date passes through
                        // HelperDate.ToDateTimeOrMinValue before formatting.
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesIntermedium.JurosDeMora).Replace("DDMMAA", HelperDate.ToDateTimeOrMinValue(data).ToString("dd/MM/yyyy")).Replace("R$", valor.ToString("c2", new CultureInfo("pt-BR")));
                        break;

                    case EnumInstrucoesIntermedium.Desconto:
                        Codigo = 999;
                        Descricao = Utils.RetornarDescricao(EnumInstrucoesIntermedium.Desconto).Replace("DDMMAA", HelperDate.ToDateTimeOrMinValue(data).ToString("dd/MM/yyyy")).Replace("R$", valor.ToString("c2", new CultureInfo("pt-BR")));        
                        break;
                   
                   
                }

                // Runs for every id, so QuantidadeDias equals nrDias, which is 0 when the object
                // is built through Instrucao.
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
                // Always false, since none of the cases is a protest.
                return false;
            }
        }

        /// <summary>
        /// Needed because the base Valida throws NotImplementedException and Carregar calls it.
        /// </summary>
        public override void Valida()
        {
            
        }
    }
}
