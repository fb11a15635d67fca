/*
 * Gathers accounting entries for a Questor file and renders them as text lines through a
 * reflection scan. After Criar and ComLancamentoContabil, Salvar walks this object's public
 * properties. Each IRegistro found directly or inside a sequence is appended to ConteudoArquivo
 * via ObterLinha and then scanned in turn. Because LancamentoContabil exposes a
 * LancamentoGerencial property that is itself an IRegistro, each entry's line is followed by its
 * gerencial line when that property is set.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.QuestorContabil.Interfaces;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.QuestorContabil.Classes
{
    public class ArquivoQuestorContabil
    {
        private ArquivoQuestorContabil()
        {
            ConteudoArquivo = new List<string>();
        }

        public IList<string> ConteudoArquivo { get; protected set; }
        public IEnumerable<LancamentoContabil> LancamentoContabil { get; protected set; }

        public static ArquivoQuestorContabil Criar()
        {
            return new ArquivoQuestorContabil();
        }

        public ArquivoQuestorContabil ComLancamentoContabil(IEnumerable<LancamentoContabil> lancamentoContabil)
        {
            this.LancamentoContabil = lancamentoContabil;
            return this;
        }

        public ArquivoQuestorContabil Salvar()
        {
            VarrerObjeto(this);
            return this;
        }

        private void VarrerObjeto(object value)
        {
            foreach (PropertyInfo propertyInfo in value.GetType().GetProperties())
            {
                object val = propertyInfo.GetValue(value, null);

                IRegistro registro = val as IRegistro;
                if (registro != null)
                {
                    ConteudoArquivo.Add(registro.ObterLinha());
                    VarrerObjeto(registro);
                }

                // Strings and ConteudoArquivo are also sequences, but their elements are not
                // IRegistro, so they are walked without adding lines.
                IEnumerable item = val as IEnumerable;
                if(item != null)
                { 
                    foreach (var itemRegistro in item)
                    {
                        IRegistro itemRegistroIRegistro = itemRegistro as IRegistro;
                        if (itemRegistroIRegistro != null)
                        {
                            ConteudoArquivo.Add(itemRegistroIRegistro.ObterLinha());
                            VarrerObjeto(itemRegistro);
                        }
                    }
                }
            }
        }
    }
}
