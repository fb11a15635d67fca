/*
 * Turns a Banrisul distribution code into a fixed Codigo and description at construction.
 * CarregarTipoDistribuicao casts the int to EnumTipoDistribuicaoBanrisul. The two listed members
 * give Codigo 1 or 2, and every other value falls back to Codigo 2.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public class TipoDistribuicaoBanrisul : AbstractTipoDistribuicao
    {
        public TipoDistribuicaoBanrisul(int codigo)
        {
            try
            {
                CarregarTipoDistribuicao(codigo);
            }
            catch (Exception ex)
            {
                // Exceptions reaching here were already wrapped once inside
                // CarregarTipoDistribuicao, so the caller gets two nested layers with the same
                // message.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoDistribuicao(int idCodigo)
        {
            try
            {
                switch ((EnumTipoDistribuicaoBanrisul)idCodigo)
                {
                    case EnumTipoDistribuicaoBanrisul.BancoDistribui:

                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoDistribuicaoBanrisul)EnumTipoDistribuicaoBanrisul.BancoDistribui);
                        break;

                    case EnumTipoDistribuicaoBanrisul.ClienteDistribui:

                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoDistribuicaoBanrisul)EnumTipoDistribuicaoBanrisul.ClienteDistribui);
                        break;

                    default:

                        // The default shares code 2 with ClienteDistribui. Its text is a literal
                        // ending in a period, not a RetornarDescricao lookup.
                        this.Codigo = 2;
                        this.Descricao = "Cliente distribui.";
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }
    }
}
