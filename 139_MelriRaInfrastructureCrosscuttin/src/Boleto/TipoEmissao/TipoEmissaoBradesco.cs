/*
 * Maps a Bradesco emission code to a fixed Codigo and description. BancoEmiteEProcessa yields 1,
 * ClienteEmiteEBancoProcessa yields 2, and any unmatched value takes the default branch with
 * Codigo 2 and a fixed description.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public class TipoEmissaoBradesco : AbstractTipoEmissao
    {
        public TipoEmissaoBradesco(int codigo)
        {
            try
            {
                CarregarTipoEmissao(codigo);
            }
            catch (Exception ex)
            {
                // Failures inside CarregarTipoEmissao are wrapped there and then wrapped again
                // here with the same message.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoEmissao(int idCodigo)
        {
            try
            {
                switch ((EnumTipoEmissaoBradesco)idCodigo)
                {
                    case EnumTipoEmissaoBradesco.BancoEmiteEProcessa:

                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoEmissaoBradesco)EnumTipoEmissaoBradesco.BancoEmiteEProcessa);
                        break;

                    case EnumTipoEmissaoBradesco.ClienteEmiteEBancoProcessa:

                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoEmissaoBradesco)EnumTipoEmissaoBradesco.ClienteEmiteEBancoProcessa);
                        break;

                    default:

                        // This has the same Codigo as ClienteEmiteEBancoProcessa; only the
                        // description source differs.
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
