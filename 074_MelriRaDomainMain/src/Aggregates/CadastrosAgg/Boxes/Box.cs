/*
 * Box is a named entity kept in the "Boxes" collection. The full constructor passes active flag,
 * version and id to the base Entity. It then asserts that the description has a length of at least
 * one and stores it. Finally it registers the description's words as search information. The
 * parameterless constructor sets nothing, so Descricao stays null there.
 */
using System; 
using System.Runtime.CompilerServices;
using MongoDB.Bson; 
using MelriRa.Infrastructure.Data.Core.Interfaces; 
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Boxes
{
    [CollectionName("Boxes")]
    public class Box : MelriRa.Domain.Core.Entity 
	{
        private string _descricao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Box(string descricao, System.Boolean ativo = true, System.TimeSpan versao = new System.TimeSpan(), ObjectId id = new ObjectId()) : base(ativo, versao, id)
		{ 
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));
			this.Descricao = descricao;
            
            // Split() with no arguments splits on whitespace, so "Caixa Central" registers "Caixa"
            // and "Central".
            this.AdicionarInformacaoPesquisa(descricao.Split());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Box()
        {
        }

        public virtual string Descricao
        { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _descricao; } 
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _descricao = value;
            }
        }
	}
}
