/*
 * Turns a sequence of IRegistroR03 totalizer entries into Registro4010 records, one per entry and
 * in the same order. Callers start with Criar, supply the entries through ComRegistrosR03, then
 * call CriarRegistro4010. The entries held in RegistrosR03 are the only state.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    using System.Runtime.CompilerServices;
    using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;

    public class Registro4010Builder
    {
        //Variáveis de Propriedades
        private IEnumerable<IRegistroR03> registroR03;


        //Contrutores da Classe
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro4010Builder()
        {
        }

        /// <summary>
        /// Used only by Build, to carry the current entries into a fresh builder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro4010Builder(IEnumerable<IRegistroR03> registrosr03)
        {
            RegistrosR03 = registrosr03;
        }

        //Métodos da Classe
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro4010Builder Build()
        {
            return new Registro4010Builder(RegistrosR03);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro4010Builder Criar()
        {
            return new Registro4010Builder();
        }

        //Métodos de Acesso SET
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro4010Builder ComRegistrosR03(IEnumerable<IRegistroR03> registrosr03)
        {
            RegistrosR03 = registrosr03;
            // The entries are assigned before Build copies them, so this instance and the returned
            // one both hold them.
            return Build();
        }

        //MÉTODOS DA CLASSASE 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Registro4010> CriarRegistro4010()
        {
            var list = new List<Registro4010>();
            // A builder made by Criar without ComRegistrosR03 has null entries, and the loop then
            // throws NullReferenceException.
            foreach (var registroR03 in RegistrosR03)
            {
                // A seven-character totalizer code goes through CopiarTexto with remove 4 before
                // parsing. Any other length is parsed as it is.
                var value = registroR03.TotalizadorParcialSintegra.Length == 7 ? registroR03.TotalizadorParcialSintegra.CopiarTexto(remove: 4) : registroR03.TotalizadorParcialSintegra;
                // A code that does not parse leaves aliquota at zero instead of failing. Parsing
                // follows the current culture.
                decimal.TryParse(value, out var aliquota);
                // The parsed number is read as hundredths, so 1800 gives an aliquot of 18. The
                // accumulated value fills both the operation and the tax fields.
                list.Add(Registro4010.Criar().ComSituacaoTributaria(registroR03.TotalizadorParcial.RemoverNumeros()).ComValorOperacao(registroR03.ValorAcumulado).ComAliquota(aliquota / 100).ComValorImposto(registroR03.ValorAcumulado));
            }

            return list;
        }


        //Propriedades da Classe
        public virtual IEnumerable<IRegistroR03> RegistrosR03
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => registroR03;

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => registroR03 = value;
        }
    }

}
