/*
 * Builds a group and subgroup pair through a fluent chain. Criar returns an empty instance, and
 * each Com call stores its argument on the instance it is called on and returns a new copy that
 * holds both references. Descricao joins the two descriptions with " > ", so a part that is not
 * set leaves empty text beside the separator.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MongoDB.Bson;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class GrupoLocal
    {
        private Grupo _grupo;
        private SubGrupo _subGrupo;

        private GrupoLocal() { }

        private GrupoLocal(Grupo grupo, SubGrupo subGrupo)
        {
            _grupo = grupo;
            _subGrupo = subGrupo;
        }

        public string Descricao => $"{_grupo?.Descricao} > {_subGrupo?.Descricao}";
        /// <summary>
        /// Unlike Descricao, this has no null guard, so reading it before ComSubGrupo throws a
        /// NullReferenceException.
        /// </summary>
        public ObjectId SubGrupoReferencia => _subGrupo.Id;

        public override string ToString()
        {
            return Descricao;
        }

        #region Construtores

        public static GrupoLocal Criar()
        {
            return new GrupoLocal();
        }

        public GrupoLocal ComGrupo(Grupo grupo)
        {
            _grupo = grupo;
            return Build();
        }

        public GrupoLocal ComSubGrupo(SubGrupo subGrupo)
        {
            _subGrupo = subGrupo;
            return Build();
        }

        private GrupoLocal Build()
        {
            return new GrupoLocal(_grupo, _subGrupo);
        }

        #endregion
    }
}
