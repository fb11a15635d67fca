/*
 * Maps a Credisis emission code to a fixed Codigo and description. BancoEmiteEProcessa gives 1,
 * ClienteEmiteEBancoProcessa gives 2, and everything else falls back to 2 with a fixed text.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public class TipoEmissaoCredisis : AbstractTipoEmissao
    {
        public TipoEmissaoCredisis(int codigo)
        {
            try
            {
                CarregarTipoEmissao(codigo);
            }
            catch (Exception ex)
            {
                // CarregarTipoEmissao wraps its own errors too, so a failure appears as two nested
                // "Erro ao carregar objeto" exceptions.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoEmissao(int idCodigo)
        {
            try
            {
                // Casting an int to this enum cannot throw, so unknown codes reach the default
                // instead of failing.
                switch ((EnumTipoEmissaoCredisis)idCodigo)
                {
                    case EnumTipoEmissaoCredisis.BancoEmiteEProcessa:

                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoEmissaoCredisis)EnumTipoEmissaoCredisis.BancoEmiteEProcessa);
                        break;

                    case EnumTipoEmissaoCredisis.ClienteEmiteEBancoProcessa:

                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoEmissaoCredisis)EnumTipoEmissaoCredisis.ClienteEmiteEBancoProcessa);
                        break;

                    default:

                        // The default mirrors the ClienteEmiteEBancoProcessa code 2 but with a
                        // literal description.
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
