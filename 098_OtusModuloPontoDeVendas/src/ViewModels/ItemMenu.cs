using System;
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.PlanoatosAgg.Planoatos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    /// <summary>
    /// Menu entry built fluently; the Com methods mutate the builder, and Build snapshots it into a
    /// new instance.
    /// </summary>
    public class ItemMenu : BindableBase
    {
        private ItemMenu()
        {
        }

        private ItemMenu(IIcone icone, string descricao, string descricaoDetalhada, Action acao)
        {
            Icone = icone;
            Descricao = descricao;
            DescricaoDetalhada = descricaoDetalhada;
            Acao = acao;
        }

        public IIcone Icone { get; protected set; }

        public string Descricao { get; protected set; }

        public string DescricaoDetalhada { get; protected set; }

        public Action Acao { get; protected set; }

        /// <summary>
        /// Cria uma instância
        /// </summary>
        /// <returns></returns>
        public static ItemMenu Criar()
        {
            return new ItemMenu();
        }

        /// <summary>
        /// Informa a descricao
        /// </summary>
        /// <param name="descricao"></param>
        /// <returns></returns>
        public ItemMenu ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        /// <summary>
        /// Informa a descricao expandida
        /// </summary>
        /// <param name="descricaoDetalhada"></param>
        /// <returns></returns>
        public ItemMenu ComDescricaoDetalhada(string descricaoDetalhada)
        {
            DescricaoDetalhada = descricaoDetalhada;
            return this;
        }

        /// <summary>
        /// Informa a ação 
        /// </summary>
        /// <param name="acao"></param>
        public ItemMenu ComAcao(Action acao)
        {
            Acao = acao;
            return this;
        }

        /// <summary>
        /// Informa o icone
        /// </summary>
        /// <param name="icone"></param>
        /// <returns></returns>
        public ItemMenu ComIcone(IIcone icone)
        {
            Icone = icone;
            return this;
        }

        /// <summary>
        /// Cria uma nova instância de ItemMenu com os dados informados
        /// </summary>
        /// <returns></returns>
        public ItemMenu Build()
        {
            return new ItemMenu(Icone, Descricao, DescricaoDetalhada, Acao);
        }

        /// <summary>
        /// Método utilizado para exibição da string no combo
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return DescricaoDetalhada;
        }
    }
}
