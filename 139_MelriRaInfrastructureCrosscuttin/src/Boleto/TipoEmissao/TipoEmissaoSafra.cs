/*
 * Maps a Safra emission code to a fixed Codigo and description. BancoEmiteBoleto gives 1,
 * ClienteEmiteBoleto gives 2, and any other value defaults to 2 with a fixed text.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public class TipoEmissaoSafra : AbstractTipoEmissao
    {
        public TipoEmissaoSafra(int codigo)
        {
            try
            {
                CarregarTipoEmissao(codigo);
            }
            catch (Exception ex)
            {
                // The inner method already wraps failures, so callers see two nested "Erro ao
                // carregar objeto" exceptions.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoEmissao(int idCodigo)
        {
            try
            {
                switch ((EnumTipoEmissaoSafra)idCodigo)
                {
                    case EnumTipoEmissaoSafra.BancoEmiteBoleto:
                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoSafra.BancoEmiteBoleto);
                        break;

                    case EnumTipoEmissaoSafra.ClienteEmiteBoleto:
                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoSafra.ClienteEmiteBoleto);
                        break;

                    default:
                        // The fallback reuses ClienteEmiteBoleto's code 2 with a literal
                        // description.
                        this.Codigo = 2;
                        this.Descricao = "Cliente emite boleto";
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
