/*
 * Wraps a ComboBoxDto as a configurable choice. The options go into a
 * CodigoDescricaoComboBoxViewModel that holds the selection, while Valor and Opcoes keep the DTO's
 * own values. The Dto property and the serialized value both read the code from the inner list's
 * selected item, not from Valor, so the selection is what gets saved. Dispose releases the inner
 * list.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class ComboBoxViewModel : TipoViewModelBase, IDisposable, IParametroPersistivel
    {
        #region Construtor

        public ComboBoxViewModel(ComboBoxDto dto, string observacao = "")
            : base(dto)
        {
            // The inner list makes its own initial selection from dto.Valor, falling back to the
            // first option.
            ComboBox = new CodigoDescricaoComboBoxViewModel(dto);
            Valor = dto.Valor;
            Opcoes = dto.Opcoes;
            Observacao = observacao;
        }

        #endregion Construtor

        public int Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public IEnumerable<CodigoDescricaoDto> Opcoes
        {
            get { return GetProperty(() => Opcoes); }
            set { SetProperty(() => Opcoes, value); }
        }

        public CodigoDescricaoComboBoxViewModel ComboBox { get; set; }

        #region Converções

        public ComboBoxDto Dto
        {
            get
            {
                // Reads ComboBox.ItemSelecionado, so it depends on the inner list having a
                // selected item. The fallback made at construction provides one whenever the DTO
                // had options.
                return new ComboBoxDto
                {
                    Titulo = this.Titulo,
                    Valor = ComboBox.ItemSelecionado.Codigo,
                    Opcoes = Opcoes
                };
            }
        }

        #endregion Converções

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        #region Métodos IParametroPersistivel

        public string ObterValorSerializado()
        {
            // Writes the selected code as decimal text, for example code 12 becomes "12", which
            // int.TryParse in AplicarValorSerializado reads back.
            return ComboBox.ItemSelecionado.Codigo.ToString();
        }

        public void AplicarValorSerializado(string valor)
        {
            int codigo;
            // Non-numeric text leaves the selection unchanged. A numeric code is handed to
            // Posicionar as it is. Valor is not updated in either case.
            if (int.TryParse(valor, out codigo))
            {
                ComboBox.Posicionar(x => x.Codigo == codigo);
            }
        }

        #endregion Métodos IParametroPersistivel

        #region Liberar Recurso

        public void Dispose()
        {
            // Because of the null-conditional operator, Dispose does nothing when ComboBox has
            // been set to null.
            ComboBox?.Dispose();
        }

        #endregion Liberar Recurso
    }
}
