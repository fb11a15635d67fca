/*
 * Maps a CaixaSigcb distribution code to a fixed Codigo and description at construction.
 * BancoDistribui gives 1, ClienteDistribui gives 2, and anything else falls to the default, which
 * is also 2.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public class TipoDistribuicaoCaixaSigcb : AbstractTipoDistribuicao
    {
        public TipoDistribuicaoCaixaSigcb(int codigo)
        {
            try
            {
                CarregarTipoDistribuicao(codigo);
            }
            catch (Exception ex)
            {
                // This wraps errors that CarregarTipoDistribuicao has already wrapped, giving two
                // nested layers with the same message.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoDistribuicao(int idCodigo)
        {
            try
            {
                switch ((EnumTipoDistribuicaoCaixaSigcb)idCodigo)
                {
                    case EnumTipoDistribuicaoCaixaSigcb.BancoDistribui:

                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoDistribuicaoCaixaSigcb)EnumTipoDistribuicaoCaixaSigcb.BancoDistribui);
                        break;

                    case EnumTipoDistribuicaoCaixaSigcb.ClienteDistribui:

                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoDistribuicaoCaixaSigcb)EnumTipoDistribuicaoCaixaSigcb.ClienteDistribui);
                        break;

                    default:

                        // The fallback repeats ClienteDistribui's code 2, but with a literal
                        // description instead of a RetornarDescricao lookup.
                        this.Codigo = 2;
                        this.Descricao = "Cliente distribui";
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
