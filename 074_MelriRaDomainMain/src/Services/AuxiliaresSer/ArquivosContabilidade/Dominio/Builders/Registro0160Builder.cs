/*
 * Turns one subgroup id into a Registro0160 entry on the shared accounting file. A caller chains
 * Criar and ComSubGrupoReferencia, then calls AdicionarRegistro0160. That method looks the
 * subgroup up through the lookup delegate on the ArquivoDominioBuilder singleton and appends the
 * record to that singleton's file. The builder itself keeps only the id.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes.Helper;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro0160Builder 
    {
        private Registro0160Builder()
        {
            /// Construtor padrão
        }

        private Registro0160Builder(ObjectId subgruporeferencia)
        {
            // Usado pelos métodos de instância para definir os valores das propriedades do objeto atual e retornar um novo objeto,
            this.SubGrupoReferencia = subgruporeferencia;
        }

        /// <summary>
        /// Copies the current id into a fresh instance, so ComSubGrupoReferencia returns a new
        /// builder while the one it was called on also keeps the id it just set.
        /// </summary>
        protected virtual Registro0160Builder Build()
        {
            return new Registro0160Builder(this.SubGrupoReferencia);
        }

        /// Retorna uma nova instância
        public static Registro0160Builder Criar()
        {
            return new Registro0160Builder();
        }

        /// Informar o subgrupo de referência
        public virtual Registro0160Builder ComSubGrupoReferencia(ObjectId subgruporeferencia)
        {
            this.SubGrupoReferencia = subgruporeferencia;
            return this.Build();
        }

        public virtual ObjectId SubGrupoReferencia { get; protected set; }

        /// Cria um objeto do Registro 0160
        public virtual void AdicionarRegistro0160()
        {
            // A default or empty id means no subgroup was chosen, so nothing is added.
            if (HelperObjectId.IsDefaultOrEmpty(this.SubGrupoReferencia))
                return;

            // The delegate must already be assigned on the singleton, or this call throws; a null
            // subgroup result stops the method just below.
            SubGrupo subgrupo = ArquivoDominioBuilder.GetInstance().ActionObterSubGrupoPorId.Invoke(this.SubGrupoReferencia);

            if (subgrupo.IsNull())
                return;
            
            // The reduced code is the ObjectId's increment counter as text: an id whose Increment
            // is 42 gives "42".
            Registro0160 registro0160 = Registro0160
                    .Criar()
                    .ComCodigoReduzido(subgrupo.Id.Increment.ToString())
                    .ComDescricaoGrupo(subgrupo.Descricao);

            ArquivoDominioBuilder.GetInstance().GetArquivo().AdicionarRegistro0160(registro0160);
        }
    }
}
