namespace MelriRa.Application.Core.Projections.CadastrosProjection.NsCMNsBS
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public static class NCMNBSProjection
    {
        public static NCMNBSDto ProjectedAsDto(this NCMNBS ncmNbs)
        {
            // A null entity becomes an NCMNBSDtoNull rather than null. Text fields that are null
            // become empty strings.
            var ncmNbsDto = ncmNbs.IsNull() ? new NCMNBSDtoNull() : new NCMNBSDto
            {
                Codigo = ncmNbs.Codigo.ToStringEmptyWhenNull(),
                Descricao = ncmNbs.Descricao.ToStringEmptyWhenNull(),
                Fonte = ncmNbs.Fonte.ToStringEmptyWhenNull(),
                Chave = ncmNbs.Chave.ToStringEmptyWhenNull(),
                AliquotaNacional = ncmNbs.AliquotaNacional,
                AliquotaImportacao = ncmNbs.AliquotaImportacao,
                Editavel = ncmNbs.Editavel
            };

            // Ncm and Nbs are assigned only inside their typed callbacks; the initializer above
            // sets neither.
            ncmNbs.ToDo<NCM>(ncm =>
            {
                ncmNbsDto.Ncm = new NCMDto
                {
                    AliquotaEstadual = ncm.AliquotaEstadual,
                    ExcecaoFiscal = ncm.ExcecaoFiscal
                };
            });

            ncmNbs.ToDo<NBS>(nbs =>
            {
                ncmNbsDto.Nbs = new NBSDto
                {
                    AliquotaMunicipal = nbs.AliquotaMunicipal
                };
            });

            return ncmNbsDto;
        }

        public static IEnumerable<NCMNBSDto> ProjectedAsCollectionDto(this IEnumerable<NCMNBS> nscmNbs)
        {
            var grupoIterator = nscmNbs.ToListEmptyWhenNull();

            if (grupoIterator.Any())
            {
                return grupoIterator.Select(ProjectedAsDto);
            }

            var grupos = new List<NCMNBSDtoNull>();
            return grupos;
        }

        public static NCMNBS Morfar(this NCMNBSDto ncmNbsDto)
        {
            if (!ncmNbsDto.Is<NCMNBSDtoNull>())
            {
                // Tipo is "0" when Nbs is an NBSDtoNull and "1" otherwise. Both Ncm and Nbs are
                // dereferenced unconditionally below, so both must be non-null for this call to
                // succeed.
                return Infrastructure.Crosscutting.FluentFactory<NCMNBSFactory>.Init()
                    .SetarTipo(ncmNbsDto.Nbs.Is<NBSDtoNull>() ? "0" : "1")
                    .SetarCodigo(ncmNbsDto.Codigo)
                    .SetarFonte(ncmNbsDto.Fonte)
                    .SetarChave(ncmNbsDto.Chave)
                    .SetarDescricao(ncmNbsDto.Descricao)
                    .SetarAliquotaImportacao(ncmNbsDto.AliquotaImportacao)
                    .SetarAliquotaNacional(ncmNbsDto.AliquotaNacional)
                    .SetarExcecaoFiscal(ncmNbsDto.Ncm.ExcecaoFiscal)
                    .SetarAliquotaEstadual(ncmNbsDto.Ncm.AliquotaEstadual)
                    .SetarAliquotaMunicipal(ncmNbsDto.Nbs.AliquotaMunicipal)
                    .Criar();
            }

            return null;
        }
    }
}
