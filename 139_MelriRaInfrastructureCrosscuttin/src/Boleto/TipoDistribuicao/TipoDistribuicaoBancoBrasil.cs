/*
 * Maps a BancoBrasil distribution code to a fixed Codigo and description when the object is
 * constructed. CarregarTipoDistribuicao casts the incoming int to EnumTipoDistribuicaoBancoBrasil.
 * Three listed members give Codigo 1, 2 or 3, and any other value falls back to Codigo 2.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;


namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public class TipoDistribuicaoBancoBrasil : AbstractTipoDistribuicao
    {
        public TipoDistribuicaoBancoBrasil(int codigo)
        {
            try
            {
                CarregarTipoDistribuicao(codigo);
            }
            catch (Exception ex)
            {
                // CarregarTipoDistribuicao already wraps its own failures, so a caller sees two
                // nested "Erro ao carregar objeto" exceptions.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoDistribuicao(int idCodigo)
        {
            try
            {
                // Casting an int to an enum never throws, so an unknown code cannot fail here; it
                // just matches no case.
                switch ((EnumTipoDistribuicaoBancoBrasil)idCodigo)
                {
                    case EnumTipoDistribuicaoBancoBrasil.BancoDistribui:

                        // Codigo is assigned a literal rather than the incoming int, so the stored
                        // code depends only on which member matched.
                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoBancoBrasil.BancoDistribui);
                        break;

                    case EnumTipoDistribuicaoBancoBrasil.ClienteDistribui:

                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoBancoBrasil.ClienteDistribui);
                        break;

                    case EnumTipoDistribuicaoBancoBrasil.BancoEnviaEmail:

                        this.Codigo = 3;
                        this.Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoBancoBrasil.BancoEnviaEmail);
                        break;

                    default:

                        // This fallback shares code 2 with ClienteDistribui but uses a fixed text
                        // instead of a RetornarDescricao lookup.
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
