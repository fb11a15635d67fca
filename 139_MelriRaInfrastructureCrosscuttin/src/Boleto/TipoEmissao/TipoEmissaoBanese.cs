/*
 * Maps a Banese emission code to Codigo and description, but every path ends with Codigo 2.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public class TipoEmissaoBanese : AbstractTipoEmissao
    {
        public TipoEmissaoBanese(int codigo)
        {
            try
            {
                CarregarTipoEmissao(codigo);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoEmissao(int idCodigo)
        {
            try
            {
                var tipoEmissaoBanese = (EnumTipoEmissaoBanese)idCodigo;

                switch (tipoEmissaoBanese)
                {
                    // Only ClienteEmite is listed. It and the default both set Codigo 2 and differ
                    // only in where the description comes from.
                    case EnumTipoEmissaoBanese.ClienteEmite:
                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoBanese.ClienteEmite);
                        break;
                    default:
                        this.Codigo = 2;
                        this.Descricao = "Cliente emite";
                        break;
                }
            }
            catch (Exception ex)
            {
                // Together with the constructor's own wrap, a failure shows up as two "Erro ao
                // carregar objeto" layers.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }
    }
}
