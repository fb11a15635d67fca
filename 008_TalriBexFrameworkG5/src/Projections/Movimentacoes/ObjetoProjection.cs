/*
 * Projects Objeto instances into ObjetoConversao models, and into an ObjetoVeiculoConversao when
 * vehicle data is present. Both paths set the same base fields and then copy every custom field.
 * The vehicle path sets the vehicle details between those two steps.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using TalriBex.ServiceG5.Objects.Objetos;
using Objeto = TalriBex.ServiceG5.Objects.Objetos.Objeto;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes
{
    public static class ObjetoProjection
    {
        public static IEnumerable<ObjetoConversao> ProjectListModelAsConversao(this IEnumerable<Objeto> objetos)
        {
            // The collection expression builds the list at once, so every object is projected when
            // this method runs.
            return [.. objetos.Select(ProjectModelAsConversao)];
        }

        public static ObjetoConversao ProjectModelAsConversao(Objeto objeto)
        {
            // A non-null ObjetoVeiculo is the only test for a vehicle. The vehicle result is still
            // returned typed as ObjetoConversao.
            if (objeto.ObjetoVeiculo is not null)
            {
                return CriarObjetoVeiculo(objeto);
            }

            return CriarObjeto(objeto);
        }

        private static ObjetoConversao CriarObjeto(Objeto objeto)
        {
            var objetoConversao = new ObjetoConversao();

            // Tipo is passed as its integer value, not its name.
            objetoConversao.SetarObjeto(objeto.Id, objeto.Ativo, objeto.Descricao, (int)objeto.Tipo, objeto.PlacaSerial);
            SetarCamposPersonalizados(objetoConversao, objeto.InformacoesCamposPersonalizados);

            return objetoConversao;
        }

        private static ObjetoVeiculoConversao CriarObjetoVeiculo(Objeto objeto)
        {
            // The null-forgiving operator depends on ProjectModelAsConversao having checked
            // ObjetoVeiculo first. Any other caller must make the same check.
            var objetoVeiculo = objeto.ObjetoVeiculo!;
            var objetoVeiculoConversao = new ObjetoVeiculoConversao();

            objetoVeiculoConversao.SetarObjeto(objeto.Id, objeto.Ativo, objeto.Descricao, (int)objeto.Tipo, objeto.PlacaSerial);
            objetoVeiculoConversao.SetarObjetoVeiculo(objetoVeiculo.Chassi, objetoVeiculo.Modelo, objetoVeiculo.Marca, objetoVeiculo.Renavam, objetoVeiculo.AnoFabricacao, objetoVeiculo.Cor, objetoVeiculo.TipoCombustivel.GetNameEnum());
            SetarCamposPersonalizados(objetoVeiculoConversao, objeto.InformacoesCamposPersonalizados);
            
            return objetoVeiculoConversao;
        }

        private static void SetarCamposPersonalizados(ObjetoConversao objetoConversao, IEnumerable<InformacaoCampoPersonalizado> informacoesCamposPersonalizados)
        {
            foreach (var informacaoCampoPersonalizado in informacoesCamposPersonalizados)
            {
                // Each entry adds one custom field with its text, the field definition's id and
                // its Impresso flag. Repeated entries are all passed on.
                objetoConversao.AdicionarCampoPersonalizado(informacaoCampoPersonalizado.Informacao, informacaoCampoPersonalizado.CampoPersonalizado.Id, informacaoCampoPersonalizado.CampoPersonalizado.Impresso);
            }
        }
    }
}
