/*
 * Holds a registered object with its id, active flag, description, object type and plate or serial
 * number. It also keeps a list of custom fields added one at a time.
 */
using System.Collections.Generic;
using TalriBex.Framework.Models.Cadastros.CamposPersonalizados;
using TalriBex.Framework.Models.Enums.Objetos;

namespace TalriBex.Framework.Models.Movimentacoes
{
    public class ObjetoConversao
    {
        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
        public TipoObjeto TipoObjeto { get; private set; }
        public string PlacaSerial { get; private set; }
        /// <summary>
        /// Unlike the other properties, this has a public setter, so callers may replace the whole
        /// list.
        /// </summary>
        public IList<CampoPersonalizadoConversao> CamposPersonalizados { get; set; }

        public ObjetoConversao()
        {
            CamposPersonalizados = new List<CampoPersonalizadoConversao>();
        }

        public void SetarObjeto(int id, bool ativo,string descricao, int tipoObjeto, string placaSerial)
        {
            Id = id;
            Ativo = ativo;
            Descricao = descricao;
            // A plain cast from int to an enum does not check the value, so numbers outside
            // TipoObjeto are stored as they are.
            TipoObjeto = (TipoObjeto) tipoObjeto;
            PlacaSerial = placaSerial;
        }

        public void AdicionarCampoPersonalizado(string valor, int idCampoPersonalizado, bool exibirImpressao)
        {
            // Skipped when the field id is 0 or the value is null. An empty string is still added.
            if (idCampoPersonalizado == 0 || valor == null) return;

            var campoPersonalizado = new CampoPersonalizadoConversao();
            
            campoPersonalizado.SetarCampoPersonalizado(idCampoPersonalizado, valor, exibirImpressao);

            CamposPersonalizados.Add(campoPersonalizado);
        }
    }
}
