/*
 * Maps a Daycoval emission code to a fixed Codigo and description. BancoEmiteEProcessa gives 1,
 * ClienteEmiteEBancoProcessa gives 2, and unmatched values default to 2.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public class TipoEmissaoDaycoval : AbstractTipoEmissao
    {
        public TipoEmissaoDaycoval(int codigo)
        {
            try
            {
                CarregarTipoEmissao(codigo);
            }
            catch (Exception ex)
            {
                // Errors are wrapped in CarregarTipoEmissao and again here, so the chain holds two
                // identical messages.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoEmissao(int idCodigo)
        {
            try
            {
                switch ((EnumTipoEmissaoDaycoval)idCodigo)
                {
                    case EnumTipoEmissaoDaycoval.BancoEmiteEProcessa:

                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoDaycoval.BancoEmiteEProcessa);
                        break;

                    case EnumTipoEmissaoDaycoval.ClienteEmiteEBancoProcessa:

                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoEmissaoDaycoval.ClienteEmiteEBancoProcessa);
                        break;

                    default:

                        // Unmatched codes get Codigo 2, as ClienteEmiteEBancoProcessa does, but
                        // with a literal text instead of a RetornarDescricao lookup.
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
