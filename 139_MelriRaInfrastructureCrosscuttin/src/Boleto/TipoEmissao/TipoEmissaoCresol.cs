/*
 * Maps a Cresol emission code to a fixed Codigo and description. BancoEmiteEProcessa gives 1,
 * ClienteEmiteEBancoProcessa gives 2, and any other value takes the default, also 2.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public class TipoEmissaoCresol : AbstractTipoEmissao
    {
        public TipoEmissaoCresol(int codigo)
        {
            try
            {
                CarregarTipoEmissao(codigo);
            }
            catch (Exception ex)
            {
                // This is the outer of two wraps; the inner one is inside CarregarTipoEmissao and
                // uses the same message.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoEmissao(int idCodigo)
        {
            try
            {
                switch ((EnumTipoEmissaoCresol)idCodigo)
                {
                    case EnumTipoEmissaoCresol.BancoEmiteEProcessa:

                        // The stored code is the literal here, not the incoming int, so it depends
                        // only on which member the cast value matched.
                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoEmissaoCresol)EnumTipoEmissaoCresol.BancoEmiteEProcessa);
                        break;

                    case EnumTipoEmissaoCresol.ClienteEmiteEBancoProcessa:

                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoEmissaoCresol)EnumTipoEmissaoCresol.ClienteEmiteEBancoProcessa);
                        break;

                    default:

                        // The fallback equals ClienteEmiteEBancoProcessa's code 2, with a fixed
                        // description.
                        this.Codigo = 2;
                        this.Descricao = "Cliente emite e banco processa registro.";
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
