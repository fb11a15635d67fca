namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
#nullable disable
    public class GrupoRegraFiscalPisCofinsDtoNull : GrupoRegraFiscalPisCofinsDto
    {
#pragma warning disable CS0114 // O membro oculta o membro herdado; falta uma substituição
        /// <summary>
        /// These are getter-only overrides, so any setter the base declares is still inherited; a
        /// value assigned through it is ignored on read, which keeps returning empty.
        /// </summary>
        public override string CstEntrada => string.Empty;
#pragma warning restore CS0114 // O membro oculta o membro herdado; falta uma substituição
#pragma warning disable CS0114 // O membro oculta o membro herdado; falta uma substituição
        public override string CstSaida => string.Empty;
#pragma warning restore CS0114 // O membro oculta o membro herdado; falta uma substituição
#pragma warning disable CS0114 // O membro oculta o membro herdado; falta uma substituição
        /// <summary>
        /// Both rates read as 0, so a rate applied through this object to any amount contributes
        /// nothing; for example, 0% of 250.00 is 0.00.
        /// </summary>
        public override decimal PercentualPis => 0;
#pragma warning restore CS0114 // O membro oculta o membro herdado; falta uma substituição
#pragma warning disable CS0114 // O membro oculta o membro herdado; falta uma substituição
        public override decimal PercentualCofins => 0;
#pragma warning restore CS0114 // O membro oculta o membro herdado; falta uma substituição
#pragma warning disable CS0114 // O membro oculta o membro herdado; falta uma substituição
        public override string Nri => string.Empty;
#pragma warning restore CS0114 // O membro oculta o membro herdado; falta uma substituição
#pragma warning disable CS0114 // O membro oculta o membro herdado; falta uma substituição
        public override string AmparoLegal => string.Empty;
#pragma warning restore CS0114 // O membro oculta o membro herdado; falta uma substituição
    }
}
