/*
 * Converts a CaixaSicob distribution code into a fixed Codigo and description when the object is
 * built. CarregarTipoDistribuicao casts the int to EnumTipoDistribuicaoCaixaSicob. The five listed
 * members get Codigo 0 through 4 in listed order, each with text from Utils.RetornarDescricao.
 * Unlike the other distribution types in this folder, the fallback code here is 0, not 2.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public class TipoDistribuicaoCaixaSicob : AbstractTipoDistribuicao
    {
        public TipoDistribuicaoCaixaSicob(int codigo)
        {
            try
            {
                CarregarTipoDistribuicao(codigo);
            }
            catch (Exception ex)
            {
                // Any failure is wrapped twice with "Erro ao carregar objeto": once inside
                // CarregarTipoDistribuicao and again here.
                throw new Exception("Erro ao carregar objeto", ex);
            }
        }

        private void CarregarTipoDistribuicao(int idCodigo)
        {
            try
            {
                switch ((EnumTipoDistribuicaoCaixaSicob)idCodigo)
                {
                    case EnumTipoDistribuicaoCaixaSicob.PostagemPeloCedente:

                        // Codigo comes from a literal, so it is 0 here regardless of the incoming
                        // int or the enum member's underlying value.
                        this.Codigo = 0;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoDistribuicaoCaixaSicob)EnumTipoDistribuicaoCaixaSicob.PostagemPeloCedente);
                        break;

                    case EnumTipoDistribuicaoCaixaSicob.SacadoViaCorreios:

                        this.Codigo = 1;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoDistribuicaoCaixaSicob)EnumTipoDistribuicaoCaixaSicob.SacadoViaCorreios);
                        break;

                    case EnumTipoDistribuicaoCaixaSicob.CedenteViaAgenciaCaixa:

                        this.Codigo = 2;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoDistribuicaoCaixaSicob)EnumTipoDistribuicaoCaixaSicob.CedenteViaAgenciaCaixa);
                        break;

                    case EnumTipoDistribuicaoCaixaSicob.SacadoViaEmail:

                        this.Codigo = 3;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoDistribuicaoCaixaSicob)EnumTipoDistribuicaoCaixaSicob.SacadoViaEmail);
                        break;

                    case EnumTipoDistribuicaoCaixaSicob.SacadoViaSMS:

                        this.Codigo = 4;
                        this.Descricao = Utils.RetornarDescricao((EnumTipoDistribuicaoCaixaSicob)EnumTipoDistribuicaoCaixaSicob.SacadoViaSMS);
                        break;

                    default:

                        // Any value matching none of the five members ends here. It gets the same
                        // Codigo 0 as PostagemPeloCedente, with a fixed description text.
                        this.Codigo = 0;
                        this.Descricao = "Postagem pelo Cedente";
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
