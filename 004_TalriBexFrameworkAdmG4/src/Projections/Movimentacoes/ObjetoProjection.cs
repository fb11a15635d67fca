using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes
{
    /// <summary>
    ///     Disponibiliza métodos de extensão responsáveis por converter o objeto do G4 para o modelo de conversão de objetos (Cliente e Veículo).
    /// </summary>
    public static class ObjetoProjection
    {
        #region Métodos Públicos

        /// <summary>
        ///     Projeta lista de cliente e veículos para o modelo de conversão.
        /// </summary>
        /// <param name="objetos">Lista de objetos.</param>
        /// <returns>Retorna a lista de objetos projetado.</returns>
        public static IEnumerable<ObjetoConversao> ProjectListModelAsConversao(this IEnumerable<Objeto> objetos)
        {
            // Unlike movements, object conversion has no catch, so one failing object stops the
            // whole list.
            return objetos.Select(ProjectModelAsConversao).ToList();
        }

        /// <summary>
        ///     Projeta o objeto desejado de acordo com o tipo do objeto.
        /// </summary>
        /// <param name="objeto">Objeto.</param>
        /// <returns>Retorna o objeto convertido.</returns>
        public static ObjetoConversao ProjectModelAsConversao(Objeto objeto)
        {
            // Every type other than Cliente is treated as a vehicle, so new object types will get
            // vehicle fields.
            return objeto.Tipo != TipoObjeto.Cliente?CriarObjetoVeiculo(objeto):CriarObjeto(objeto);
        }

        #endregion

        #region Métodos Privados

        #region Projections
        /// <summary>
        ///     Cria objeto do tipo Cliente.
        /// </summary>
        /// <param name="objeto">Objeto.</param>
        /// <returns>Retorna o novo objeto.</returns>
        private static ObjetoConversao CriarObjeto(Objeto objeto)
        {
            var c = new ObjetoConversao();

            // When the plate or serial is null or empty the object code is used instead, so the
            // identifier is never left blank.
            c.SetarObjeto(objeto.Codigo.ToInt(), true, objeto.Descricao, (int) objeto.Tipo,
                objeto.Placa_Serial.IsNotNullOrEmpty() ? objeto.Placa_Serial : objeto.Codigo);

            SetarCamposPersonalizados(c, objeto.InformacoesCamposPersonalizados);

            return c;
        }

        /// <summary>
        ///     Cria objeto do tipo Veiculo.
        /// </summary>
        /// <param name="objeto">Objeto.</param>
        /// <returns>Retorna o novo objeto com as informacoes do veiculo.</returns>
        private static ObjetoVeiculoConversao CriarObjetoVeiculo(Objeto objeto)
        {
            var c = new ObjetoVeiculoConversao();

            // Same base fields as a client object, so both kinds share the plate-or-code fallback.
            c.SetarObjeto(objeto.Codigo.ToInt(), true, objeto.Descricao, (int) objeto.Tipo,
                objeto.Placa_Serial.IsNotNullOrEmpty() ? objeto.Placa_Serial : objeto.Codigo);
            // The first and sixth vehicle fields are always sent empty.
            c.SetarObjetoVeiculo(string.Empty, objeto.Modelo, objeto.Marca, objeto.Renavam, objeto.Ano_Fabricacao,
                string.Empty,
                objeto.TipoCombustivel.GetNameEnum());

            SetarCamposPersonalizados(c, objeto.InformacoesCamposPersonalizados);

            return c;
        }

        #endregion

        /// <summary>
        ///     Seta os campos personalizados dentro do objeto.
        /// </summary>
        /// <param name="objetoConversao">Objeto o qual receberá os campos personalizados.</param>
        /// <param name="informacoesCamposPersonalizados">Lista dos campos personalizados.</param>
        private static void SetarCamposPersonalizados(ObjetoConversao objetoConversao,
            IEnumerable<InformacaoCampoPersonalizado> informacoesCamposPersonalizados)
        {
            // The custom-field list must not be null; an empty list adds nothing.
            foreach (var campoPersonalizado in informacoesCamposPersonalizados)
            {
                // Every custom field is added with the flag false.
                objetoConversao.AdicionarCampoPersonalizado(campoPersonalizado.Informacao,
                    campoPersonalizado.CampoPersonalizado.Codigo, false);
            }
        }

        #endregion
    }
}
