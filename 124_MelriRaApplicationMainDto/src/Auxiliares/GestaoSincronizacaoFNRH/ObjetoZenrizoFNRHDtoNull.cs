/*
 * Null-object FNRH sync record whose overridden getters return fixed neutral values: false, zero,
 * or empty strings. PeriodoInicio and PeriodoFim each read DateTime.Now separately, so two reads,
 * even of the same property, can differ slightly.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoFNRH
{
    public class ObjetoZenrizoFNRHDtoNull : ObjetoZenrizoFNRHDto
    {
        public override bool Sincronizado { get { return false; } }
        public override string Referencia { get { return string.Empty; } }
        public override long Numero { get { return 0; } }
        public override System.DateTime PeriodoInicio { get { return System.DateTime.Now; } }
        public override System.DateTime PeriodoFim { get { return System.DateTime.Now; } }
        public override string IdFNRH { get { return string.Empty; } }
        public override string StatusFNRH { get { return string.Empty; } }
        public override string Erro { get { return string.Empty; } }
        public override string SincronizadoToText { get { return string.Empty; } }

        /// <summary>
        /// Explicit parameterless constructor, so the object can be created without arguments.
        /// </summary>
        public ObjetoZenrizoFNRHDtoNull() { }
    }
}
