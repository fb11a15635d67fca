/*
 * Maps a Sicredi emission code to a fixed Codigo and description. SicrediEmite gives 1,
 * CedenteEmite gives 2, and any other value defaults to 2 with a literal text.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public class TipoEmissaoSicredi : AbstractTipoEmissao
    {
        public TipoEmissaoSicredi(int codigo)
        {
            try
            {
                CarregarTipoEmissao(codigo);
            }
            catch (Exception ex)
            {
                // Exceptions from CarregarTipoEmissao arrive already wrapped, so they end up
                // nested twice.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoEmissao(int idCodigo)
        {
            try
            {
                switch ((EnumTipoEmissaoSicredi)idCodigo)
                {
                    case EnumTipoEmissaoSicredi.SicrediEmite:
                        // The literal sets the stored code, not the incoming int, so the result
                        // depends only on which member matched.
                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoSicredi.SicrediEmite);
                        break;

                    case EnumTipoEmissaoSicredi.CedenteEmite:
                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoSicredi.CedenteEmite);
                        break;

                    default:
                        // The fallback matches CedenteEmite's code 2 but uses a fixed description.
                        this.Codigo = 2;
                        this.Descricao = "Cedente emite";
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
