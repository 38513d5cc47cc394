/*
 * Holds OpenGL, GLX, WGL and GLU extension names as string constants whose values equal their
 * identifiers, with no methods or state. Each is a compile-time const, which C# copies into every
 * calling assembly, so a changed value only reaches callers once they are rebuilt. GL_ names are
 * tokens in the space-separated list from glGetString(GL_EXTENSIONS); GLX_, WGL_ and GLU_ names
 * belong to the window-system and GLU lists instead. The GL_VERSION_ names are not extension
 * tokens; a version is read from glGetString(GL_VERSION). Many names are prefixes or substrings of
 * others, so lookups must compare whole tokens, not search for substrings.
 */
using System.Linq;

namespace GLSharp
{
	/// <summary>
	/// Just string names for OpenGL extensions as defined in glext.h from the OpenGL registry.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public static class GLExtensionNames
	{	
		#region OpenGL 1.0 profile
		/// <summary>
		/// assumed supported
		/// </summary>
		public const string GL_VERSION_1_2 = "GL_VERSION_1_2";
		/// <summary>
		/// assumed supported
		/// </summary>
		public const string GL_VERSION_1_3 = "GL_VERSION_1_3";
		/// <summary>
		/// assumed supported
		/// </summary>
		public const string GL_VERSION_1_4 = "GL_VERSION_1_4";
		/// <summary>
		/// assumed supported
		/// </summary>
		public const string GL_VERSION_1_5 = "GL_VERSION_1_5";
		/// <summary>
		/// assumed supported
		/// </summary>
		public const string GL_VERSION_1_6 = "GL_VERSION_1_6";
		/// <summary>
		/// assumed supported
		/// </summary>
		public const string GL_VERSION_1_7 = "GL_VERSION_1_7";
		/// <summary>
		/// assumed supported
		/// </summary>
		public const string GL_VERSION_1_8 = "GL_VERSION_1_8";
		/// <summary>
		/// assumed supported
		/// </summary>
		public const string GL_VERSION_1_9 = "GL_VERSION_1_9";
		/// <summary>
		/// assumed supported
		/// </summary>
		public const string GL_VERSION_2_0 = "GL_VERSION_2_0";
		/// <summary>
		/// assumed supported
		/// </summary>
		public const string GL_VERSION_2_1 = "GL_VERSION_2_1";
		#endregion OpenGL 1.0 profile

		#region OpenGL extensions

		/// <summary>
		/// The list from glGetString(GL_EXTENSIONS) is one string of space-separated tokens. Split
		/// it on spaces and compare each token with ordinal equality against these constants;
		/// searching the raw string for a substring gives false positives, as traced at several
		/// names below.
		/// </summary>
		public const string GL_ARB_multitexture = "GL_ARB_multitexture";

		/// <summary>
		/// GLX_ tokens are reported by glXQueryExtensionsString on X11, not by the GL list. Testing
		/// a GLX_ constant against the GL_EXTENSIONS string asks the wrong list.
		/// </summary>
		public const string GLX_ARB_get_proc_address = "GLX_ARB_get_proc_address";

		public const string GL_ARB_transpose_matrix = "GL_ARB_transpose_matrix";

		/// <summary>
		/// WGL_ tokens come from the Windows query wglGetExtensionsStringARB or
		/// wglGetExtensionsStringEXT. Those two queries are themselves named by
		/// WGL_ARB_extensions_string and WGL_EXT_extensions_string in this list.
		/// </summary>
		public const string WGL_ARB_buffer_region = "WGL_ARB_buffer_region";

		public const string GL_ARB_multisample = "GL_ARB_multisample";

		public const string GLX_ARB_multisample = "GLX_ARB_multisample";

		/// <summary>
		/// The GL_, GLX_ and WGL_ multisample names are three different strings found in three
		/// different lists. WGL_ARB_multisample contains GL_ARB_multisample starting at its second
		/// character. So Contains("GL_ARB_multisample") on a list holding only the WGL token still
		/// returns true.
		/// </summary>
		public const string WGL_ARB_multisample = "WGL_ARB_multisample";

		/// <summary>
		/// GL_ARB_texture_env_add and GL_EXT_texture_env_add further down are separate tokens. A
		/// check for one of them does not match a list that reports only the other.
		/// </summary>
		public const string GL_ARB_texture_env_add = "GL_ARB_texture_env_add";

		public const string GL_ARB_texture_cube_map = "GL_ARB_texture_cube_map";

		public const string WGL_ARB_extensions_string = "WGL_ARB_extensions_string";

		public const string WGL_ARB_pixel_format = "WGL_ARB_pixel_format";

		public const string WGL_ARB_make_current_read = "WGL_ARB_make_current_read";

		/// <summary>
		/// WGL_ARB_pbuffer, WGL_EXT_pbuffer and GLX_SGIX_pbuffer are three unrelated strings. Code
		/// that accepts any of them has to test each one.
		/// </summary>
		public const string WGL_ARB_pbuffer = "WGL_ARB_pbuffer";

		public const string GL_ARB_texture_compression = "GL_ARB_texture_compression";

		public const string GL_ARB_texture_border_clamp = "GL_ARB_texture_border_clamp";

		public const string GL_ARB_point_parameters = "GL_ARB_point_parameters";

		public const string GL_ARB_vertex_blend = "GL_ARB_vertex_blend";

		public const string GL_ARB_matrix_palette = "GL_ARB_matrix_palette";

		public const string GL_ARB_texture_env_combine = "GL_ARB_texture_env_combine";

		public const string GL_ARB_texture_env_crossbar = "GL_ARB_texture_env_crossbar";

		/// <summary>
		/// The ARB combine, crossbar and dot3 names sit beside EXT names of the same shape further
		/// down, such as GL_EXT_texture_env_combine and GL_EXT_texture_env_dot3. The two prefixes
		/// never match each other as strings.
		/// </summary>
		public const string GL_ARB_texture_env_dot3 = "GL_ARB_texture_env_dot3";

		public const string WGL_ARB_render_texture = "WGL_ARB_render_texture";

		public const string GL_ARB_texture_mirrored_repeat = "GL_ARB_texture_mirrored_repeat";

		public const string GL_ARB_depth_texture = "GL_ARB_depth_texture";

		/// <summary>
		/// GL_ARB_shadow is a leading substring of GL_ARB_shadow_ambient on the next constant.
		/// Example: the list "GL_ARB_shadow_ambient" gives IndexOf("GL_ARB_shadow") == 0, even
		/// though GL_ARB_shadow itself is absent.
		/// </summary>
		public const string GL_ARB_shadow = "GL_ARB_shadow";

		public const string GL_ARB_shadow_ambient = "GL_ARB_shadow_ambient";

		public const string GL_ARB_window_pos = "GL_ARB_window_pos";

		/// <summary>
		/// GL_ARB_vertex_program shares no prefix with the GL_NV_vertex_program family below, so
		/// neither can stand in for the other in a string check.
		/// </summary>
		public const string GL_ARB_vertex_program = "GL_ARB_vertex_program";

		public const string GL_ARB_fragment_program = "GL_ARB_fragment_program";

		public const string GL_ARB_vertex_buffer_object = "GL_ARB_vertex_buffer_object";

		public const string GL_ARB_occlusion_query = "GL_ARB_occlusion_query";

		/// <summary>
		/// The shader-object, vertex-shader, fragment-shader and shading-language names are four
		/// independent tokens. Nothing here links them, so each needs its own test.
		/// </summary>
		public const string GL_ARB_shader_objects = "GL_ARB_shader_objects";

		public const string GL_ARB_vertex_shader = "GL_ARB_vertex_shader";

		public const string GL_ARB_fragment_shader = "GL_ARB_fragment_shader";

		public const string GL_ARB_shading_language_100 = "GL_ARB_shading_language_100";

		public const string GL_ARB_texture_non_power_of_two = "GL_ARB_texture_non_power_of_two";

		public const string GL_ARB_point_sprite = "GL_ARB_point_sprite";

		public const string GL_ARB_fragment_program_shadow = "GL_ARB_fragment_program_shadow";

		public const string GL_ARB_draw_buffers = "GL_ARB_draw_buffers";

		/// <summary>
		/// GL_ARB_texture_rectangle, GL_NV_texture_rectangle and WGL_NV_render_texture_rectangle
		/// are distinct tokens. None of them contains another as a substring.
		/// </summary>
		public const string GL_ARB_texture_rectangle = "GL_ARB_texture_rectangle";

		public const string GL_ARB_color_buffer_float = "GL_ARB_color_buffer_float";

		public const string WGL_ARB_pixel_format_float = "WGL_ARB_pixel_format_float";

		/// <summary>
		/// Unlike the multisample trio, the float names differ in their middle words (color_buffer,
		/// pixel_format, fbconfig). A substring test for one does not hit the others.
		/// </summary>
		public const string GLX_ARB_fbconfig_float = "GLX_ARB_fbconfig_float";

		public const string GL_ARB_half_float_pixel = "GL_ARB_half_float_pixel";

		public const string GL_ARB_texture_float = "GL_ARB_texture_float";

		/// <summary>
		/// GL_EXT_pixel_buffer_object appears later as a separate constant. The ARB and EXT
		/// spellings do not match each other.
		/// </summary>
		public const string GL_ARB_pixel_buffer_object = "GL_ARB_pixel_buffer_object";

		/// <summary>
		/// From here on, prefixes and vendors are mixed with no sorting. Since consts carry no
		/// order dependence, new names can go anywhere in the region.
		/// </summary>
		public const string GL_EXT_abgr = "GL_EXT_abgr";

		public const string GL_EXT_blend_color = "GL_EXT_blend_color";

		public const string GL_EXT_polygon_offset = "GL_EXT_polygon_offset";

		/// <summary>
		/// GL_EXT_texture is a leading substring of many later names, such as GL_EXT_texture3D,
		/// GL_EXT_texture_object, GL_EXT_texture_env and GL_EXT_texture_sRGB. A substring search
		/// for it succeeds on any list holding one of those, so only whole-token equality tells it
		/// apart.
		/// </summary>
		public const string GL_EXT_texture = "GL_EXT_texture";

		public const string GL_EXT_texture3D = "GL_EXT_texture3D";

		public const string GL_SGIS_texture_filter4 = "GL_SGIS_texture_filter4";

		public const string GL_EXT_subtexture = "GL_EXT_subtexture";

		public const string GL_EXT_copy_texture = "GL_EXT_copy_texture";

		public const string GL_EXT_histogram = "GL_EXT_histogram";

		public const string GL_EXT_convolution = "GL_EXT_convolution";

		public const string GL_SGI_color_matrix = "GL_SGI_color_matrix";

		public const string GL_SGI_color_table = "GL_SGI_color_table";

		public const string GL_SGIS_pixel_texture = "GL_SGIS_pixel_texture";

		/// <summary>
		/// GL_SGIS_pixel_texture and GL_SGIX_pixel_texture differ by one letter, and both compile,
		/// so a slip between them goes unnoticed. GL_SGIX_pixel_texture is also a leading substring
		/// of GL_SGIX_pixel_texture_bits below.
		/// </summary>
		public const string GL_SGIX_pixel_texture = "GL_SGIX_pixel_texture";

		public const string GL_SGIS_texture4D = "GL_SGIS_texture4D";

		public const string GL_SGI_texture_color_table = "GL_SGI_texture_color_table";

		public const string GL_EXT_cmyka = "GL_EXT_cmyka";

		public const string GL_EXT_texture_object = "GL_EXT_texture_object";

		public const string GL_SGIS_detail_texture = "GL_SGIS_detail_texture";

		public const string GL_SGIS_sharpen_texture = "GL_SGIS_sharpen_texture";

		public const string GL_EXT_packed_pixels = "GL_EXT_packed_pixels";

		public const string GL_SGIS_texture_lod = "GL_SGIS_texture_lod";

		public const string GL_SGIS_multisample = "GL_SGIS_multisample";

		/// <summary>
		/// GLX_SGIS_multisample does not contain GL_SGIS_multisample as a substring, because the X
		/// breaks the match. The WGL_ names are the ones that embed their GL_ counterpart.
		/// </summary>
		public const string GLX_SGIS_multisample = "GLX_SGIS_multisample";

		public const string GL_EXT_rescale_normal = "GL_EXT_rescale_normal";

		public const string GLX_EXT_visual_info = "GLX_EXT_visual_info";

		public const string GL_EXT_vertex_array = "GL_EXT_vertex_array";

		public const string GL_EXT_misc_attribute = "GL_EXT_misc_attribute";

		public const string GL_SGIS_generate_mipmap = "GL_SGIS_generate_mipmap";

		public const string GL_SGIX_clipmap = "GL_SGIX_clipmap";

		/// <summary>
		/// GL_SGIX_shadow is a leading substring of GL_SGIX_shadow_ambient, which is listed further
		/// down.
		/// </summary>
		public const string GL_SGIX_shadow = "GL_SGIX_shadow";

		public const string GL_SGIS_texture_edge_clamp = "GL_SGIS_texture_edge_clamp";

		/// <summary>
		/// GL_SGIS_texture_border_clamp and GL_ARB_texture_border_clamp are separate tokens with
		/// different vendor prefixes.
		/// </summary>
		public const string GL_SGIS_texture_border_clamp = "GL_SGIS_texture_border_clamp";

		public const string GL_EXT_blend_minmax = "GL_EXT_blend_minmax";

		public const string GL_EXT_blend_subtract = "GL_EXT_blend_subtract";

		public const string GL_EXT_blend_logic_op = "GL_EXT_blend_logic_op";

		/// <summary>
		/// Swap control is named GLX_SGI_swap_control here and WGL_EXT_swap_control in the WGL
		/// group. Code for both window systems needs both constants.
		/// </summary>
		public const string GLX_SGI_swap_control = "GLX_SGI_swap_control";

		public const string GLX_SGI_video_sync = "GLX_SGI_video_sync";

		/// <summary>
		/// The make-current-read name exists in three spellings: GLX_SGI_, WGL_ARB_ and WGL_EXT_.
		/// Each is tested against its own list.
		/// </summary>
		public const string GLX_SGI_make_current_read = "GLX_SGI_make_current_read";

		public const string GLX_SGIX_video_source = "GLX_SGIX_video_source";

		public const string GLX_EXT_visual_rating = "GLX_EXT_visual_rating";

		public const string GL_SGIX_interlace = "GL_SGIX_interlace";

		public const string GLX_EXT_import_context = "GLX_EXT_import_context";

		public const string GLX_SGIX_fbconfig = "GLX_SGIX_fbconfig";

		public const string GLX_SGIX_pbuffer = "GLX_SGIX_pbuffer";

		public const string GL_SGIS_texture_select = "GL_SGIS_texture_select";

		public const string GL_SGIX_sprite = "GL_SGIX_sprite";

		public const string GL_SGIX_texture_multi_buffer = "GL_SGIX_texture_multi_buffer";

		/// <summary>
		/// GL_EXT_point_parameters and GL_ARB_point_parameters are separate tokens, and neither is
		/// a substring of the other.
		/// </summary>
		public const string GL_EXT_point_parameters = "GL_EXT_point_parameters";

		public const string GL_SGIX_instruments = "GL_SGIX_instruments";

		public const string GL_SGIX_texture_scale_bias = "GL_SGIX_texture_scale_bias";

		public const string GL_SGIX_framezoom = "GL_SGIX_framezoom";

		public const string GL_SGIX_tag_sample_buffer = "GL_SGIX_tag_sample_buffer";

		public const string GL_SGIX_reference_plane = "GL_SGIX_reference_plane";

		public const string GL_SGIX_flush_raster = "GL_SGIX_flush_raster";

		public const string GLX_SGI_cushion = "GLX_SGI_cushion";

		public const string GL_SGIX_depth_texture = "GL_SGIX_depth_texture";

		public const string GL_SGIS_fog_function = "GL_SGIS_fog_function";

		public const string GL_SGIX_fog_offset = "GL_SGIX_fog_offset";

		public const string GL_HP_image_transform = "GL_HP_image_transform";

		public const string GL_HP_convolution_border_modes = "GL_HP_convolution_border_modes";

		public const string GL_SGIX_texture_add_env = "GL_SGIX_texture_add_env";

		public const string GL_EXT_color_subtable = "GL_EXT_color_subtable";

		/// <summary>
		/// GLU_ names are reported by gluGetString(GLU_EXTENSIONS), not by glGetString, so they
		/// belong to a third list.
		/// </summary>
		public const string GLU_EXT_object_space_tess = "GLU_EXT_object_space_tess";

		public const string GL_PGI_vertex_hints = "GL_PGI_vertex_hints";

		public const string GL_PGI_misc_hints = "GL_PGI_misc_hints";

		/// <summary>
		/// GL_EXT_paletted_texture, GL_EXT_shared_texture_palette and
		/// GL_OES_compressed_paletted_texture are unrelated strings, despite the shared words.
		/// </summary>
		public const string GL_EXT_paletted_texture = "GL_EXT_paletted_texture";

		public const string GL_EXT_clip_volume_hint = "GL_EXT_clip_volume_hint";

		public const string GL_SGIX_list_priority = "GL_SGIX_list_priority";

		public const string GL_SGIX_ir_instrument1 = "GL_SGIX_ir_instrument1";

		public const string GLX_SGIX_video_resize = "GLX_SGIX_video_resize";

		public const string GL_SGIX_texture_lod_bias = "GL_SGIX_texture_lod_bias";

		public const string GLU_SGI_filter4_parameters = "GLU_SGI_filter4_parameters";

		public const string GLX_SGIX_dm_buffer = "GLX_SGIX_dm_buffer";

		public const string GL_SGIX_shadow_ambient = "GL_SGIX_shadow_ambient";

		public const string GLX_SGIX_swap_group = "GLX_SGIX_swap_group";

		public const string GLX_SGIX_swap_barrier = "GLX_SGIX_swap_barrier";

		public const string GL_EXT_index_texture = "GL_EXT_index_texture";

		public const string GL_EXT_index_material = "GL_EXT_index_material";

		public const string GL_EXT_index_func = "GL_EXT_index_func";

		public const string GL_EXT_index_array_formats = "GL_EXT_index_array_formats";

		public const string GL_EXT_compiled_vertex_array = "GL_EXT_compiled_vertex_array";

		/// <summary>
		/// GL_EXT_cull_vertex and GL_IBM_cull_vertex, listed below, share only their suffix. A test
		/// for one misses the other.
		/// </summary>
		public const string GL_EXT_cull_vertex = "GL_EXT_cull_vertex";

		public const string GLU_EXT_nurbs_tessellator = "GLU_EXT_nurbs_tessellator";

		public const string GL_SGIX_ycrcb = "GL_SGIX_ycrcb";

		public const string GL_EXT_fragment_lighting = "GL_EXT_fragment_lighting";

		public const string GL_IBM_rasterpos_clip = "GL_IBM_rasterpos_clip";

		public const string GL_HP_texture_lighting = "GL_HP_texture_lighting";

		public const string GL_EXT_draw_range_elements = "GL_EXT_draw_range_elements";

		public const string GL_WIN_phong_shading = "GL_WIN_phong_shading";

		public const string GL_WIN_specular_fog = "GL_WIN_specular_fog";

		public const string GLX_SGIS_color_range = "GLX_SGIS_color_range";

		/// <summary>
		/// GLX_SGIS_color_range on the line above does not contain this name, because "GLX_" breaks
		/// the match at the X.
		/// </summary>
		public const string GL_SGIS_color_range = "GL_SGIS_color_range";

		public const string GL_EXT_light_texture = "GL_EXT_light_texture";

		public const string GL_SGIX_blend_alpha_minmax = "GL_SGIX_blend_alpha_minmax";

		public const string GL_EXT_scene_marker = "GL_EXT_scene_marker";

		public const string GLX_EXT_scene_marker = "GLX_EXT_scene_marker";

		public const string GL_SGIX_pixel_texture_bits = "GL_SGIX_pixel_texture_bits";

		public const string GL_EXT_bgra = "GL_EXT_bgra";

		/// <summary>
		/// GL_SGIX_async is a leading substring of GL_SGIX_async_pixel and GL_SGIX_async_histogram
		/// on the next two constants.
		/// </summary>
		public const string GL_SGIX_async = "GL_SGIX_async";

		public const string GL_SGIX_async_pixel = "GL_SGIX_async_pixel";

		public const string GL_SGIX_async_histogram = "GL_SGIX_async_histogram";

		public const string GL_INTEL_texture_scissor = "GL_INTEL_texture_scissor";

		public const string GL_INTEL_parallel_arrays = "GL_INTEL_parallel_arrays";

		/// <summary>
		/// GL_HP_occlusion_test, GL_ARB_occlusion_query and GL_NV_occlusion_query are three
		/// distinct names with no common substring that would match by accident.
		/// </summary>
		public const string GL_HP_occlusion_test = "GL_HP_occlusion_test";

		public const string GL_EXT_pixel_transform = "GL_EXT_pixel_transform";

		/// <summary>
		/// This name begins with GL_EXT_pixel_transform from the line above. A list containing only
		/// this token would satisfy a substring search for that one.
		/// </summary>
		public const string GL_EXT_pixel_transform_color_table = "GL_EXT_pixel_transform_color_table";

		public const string GL_EXT_shared_texture_palette = "GL_EXT_shared_texture_palette";

		public const string GLX_SGIS_blended_overlay = "GLX_SGIS_blended_overlay";

		public const string GL_EXT_separate_specular_color = "GL_EXT_separate_specular_color";

		public const string GL_EXT_secondary_color = "GL_EXT_secondary_color";

		/// <summary>
		/// GL_EXT_texture_env is a leading substring of GL_EXT_texture_env_combine,
		/// GL_EXT_texture_env_add and GL_EXT_texture_env_dot3.
		/// </summary>
		public const string GL_EXT_texture_env = "GL_EXT_texture_env";

		public const string GL_EXT_texture_perturb_normal = "GL_EXT_texture_perturb_normal";

		public const string GL_EXT_multi_draw_arrays = "GL_EXT_multi_draw_arrays";

		/// <summary>
		/// GL_EXT_multi_draw_arrays and GL_SUN_multi_draw_arrays are separate tokens, and
		/// GL_IBM_multimode_draw_arrays is a third, different one.
		/// </summary>
		public const string GL_SUN_multi_draw_arrays = "GL_SUN_multi_draw_arrays";

		public const string GL_EXT_fog_coord = "GL_EXT_fog_coord";

		public const string GL_REND_screen_coordinates = "GL_REND_screen_coordinates";

		public const string GL_EXT_coordinate_frame = "GL_EXT_coordinate_frame";

		public const string GL_EXT_texture_env_combine = "GL_EXT_texture_env_combine";

		public const string GL_APPLE_specular_vector = "GL_APPLE_specular_vector";

		public const string GL_APPLE_transform_hint = "GL_APPLE_transform_hint";

		public const string GL_SUNX_constant_data = "GL_SUNX_constant_data";

		public const string GL_SUN_global_alpha = "GL_SUN_global_alpha";

		public const string GL_SUN_triangle_list = "GL_SUN_triangle_list";

		public const string GL_SUN_vertex = "GL_SUN_vertex";

		public const string WGL_EXT_display_color_table = "WGL_EXT_display_color_table";

		/// <summary>
		/// The WGL_EXT_ names here mirror earlier WGL_ARB_ names (extensions_string,
		/// make_current_read, pixel_format, pbuffer) but remain separate constants. A check for the
		/// ARB form says nothing about the EXT form.
		/// </summary>
		public const string WGL_EXT_extensions_string = "WGL_EXT_extensions_string";

		public const string WGL_EXT_make_current_read = "WGL_EXT_make_current_read";

		public const string WGL_EXT_pixel_format = "WGL_EXT_pixel_format";

		public const string WGL_EXT_pbuffer = "WGL_EXT_pbuffer";

		public const string WGL_EXT_swap_control = "WGL_EXT_swap_control";

		public const string GL_EXT_blend_func_separate = "GL_EXT_blend_func_separate";

		public const string GL_INGR_color_clamp = "GL_INGR_color_clamp";

		public const string GL_INGR_interlace_read = "GL_INGR_interlace_read";

		public const string GL_EXT_stencil_wrap = "GL_EXT_stencil_wrap";

		public const string WGL_EXT_depth_float = "WGL_EXT_depth_float";

		public const string GL_EXT_422_pixels = "GL_EXT_422_pixels";

		public const string GL_NV_texgen_reflection = "GL_NV_texgen_reflection";

		public const string GL_SGIX_texture_range = "GL_SGIX_texture_range";

		public const string GL_SUN_convolution_border_modes = "GL_SUN_convolution_border_modes";

		public const string GLX_SUN_get_transparent_index = "GLX_SUN_get_transparent_index";

		public const string GL_EXT_texture_env_add = "GL_EXT_texture_env_add";

		public const string GL_EXT_texture_lod_bias = "GL_EXT_texture_lod_bias";

		public const string GL_EXT_texture_filter_anisotropic = "GL_EXT_texture_filter_anisotropic";

		public const string GL_EXT_vertex_weighting = "GL_EXT_vertex_weighting";

		public const string GL_NV_light_max_exponent = "GL_NV_light_max_exponent";

		/// <summary>
		/// GL_NV_vertex_array_range is a leading substring of GL_NV_vertex_array_range2.
		/// GL_APPLE_vertex_array_range is a separate token.
		/// </summary>
		public const string GL_NV_vertex_array_range = "GL_NV_vertex_array_range";

		/// <summary>
		/// GL_NV_register_combiners is a leading substring of GL_NV_register_combiners2 further
		/// down.
		/// </summary>
		public const string GL_NV_register_combiners = "GL_NV_register_combiners";

		public const string GL_NV_fog_distance = "GL_NV_fog_distance";

		public const string GL_NV_texgen_emboss = "GL_NV_texgen_emboss";

		public const string GL_NV_blend_square = "GL_NV_blend_square";

		public const string GL_NV_texture_env_combine4 = "GL_NV_texture_env_combine4";

		public const string GL_MESA_resize_buffers = "GL_MESA_resize_buffers";

		/// <summary>
		/// GL_MESA_window_pos and GL_ARB_window_pos differ only in vendor prefix, so neither string
		/// matches the other.
		/// </summary>
		public const string GL_MESA_window_pos = "GL_MESA_window_pos";

		/// <summary>
		/// GL_EXT_texture_compression_s3tc, GL_S3_s3tc and GL_EXT_texture_compression_dxt1 are
		/// three independent tokens.
		/// </summary>
		public const string GL_EXT_texture_compression_s3tc = "GL_EXT_texture_compression_s3tc";

		public const string GL_IBM_cull_vertex = "GL_IBM_cull_vertex";

		public const string GL_IBM_multimode_draw_arrays = "GL_IBM_multimode_draw_arrays";

		public const string GL_IBM_vertex_array_lists = "GL_IBM_vertex_array_lists";

		public const string GL_3DFX_texture_compression_FXT1 = "GL_3DFX_texture_compression_FXT1";

		public const string GL_3DFX_multisample = "GL_3DFX_multisample";

		public const string GL_3DFX_tbuffer = "GL_3DFX_tbuffer";

		public const string WGL_EXT_multisample = "WGL_EXT_multisample";

		/// <summary>
		/// WGL_EXT_multisample on the line above contains this name starting at its second
		/// character. This is the same substring trap as the ARB multisample trio.
		/// </summary>
		public const string GL_EXT_multisample = "GL_EXT_multisample";

		public const string GL_SGIX_vertex_preclip = "GL_SGIX_vertex_preclip";

		/// <summary>
		/// GL_SGIX_vertex_preclip on the line above is a leading substring of this name.
		/// </summary>
		public const string GL_SGIX_vertex_preclip_hint = "GL_SGIX_vertex_preclip_hint";

		public const string GL_SGIX_resample = "GL_SGIX_resample";

		public const string GL_SGIS_texture_color_mask = "GL_SGIS_texture_color_mask";

		public const string GLX_MESA_copy_sub_buffer = "GLX_MESA_copy_sub_buffer";

		public const string GLX_MESA_pixmap_colormap = "GLX_MESA_pixmap_colormap";

		public const string GLX_MESA_release_buffers = "GLX_MESA_release_buffers";

		public const string GLX_MESA_set_3dfx_mode = "GLX_MESA_set_3dfx_mode";

		public const string GL_EXT_texture_env_dot3 = "GL_EXT_texture_env_dot3";

		public const string GL_ATI_texture_mirror_once = "GL_ATI_texture_mirror_once";

		public const string GL_NV_fence = "GL_NV_fence";

		public const string GL_IBM_static_data = "GL_IBM_static_data";

		/// <summary>
		/// The mirror names GL_ARB_texture_mirrored_repeat, GL_IBM_texture_mirrored_repeat,
		/// GL_ATI_texture_mirror_once and GL_EXT_texture_mirror_clamp are four distinct strings.
		/// </summary>
		public const string GL_IBM_texture_mirrored_repeat = "GL_IBM_texture_mirrored_repeat";

		public const string GL_NV_evaluators = "GL_NV_evaluators";

		public const string GL_NV_packed_depth_stencil = "GL_NV_packed_depth_stencil";

		public const string GL_NV_register_combiners2 = "GL_NV_register_combiners2";

		public const string GL_NV_texture_compression_vtc = "GL_NV_texture_compression_vtc";

		public const string GL_NV_texture_rectangle = "GL_NV_texture_rectangle";

		public const string GL_NV_texture_shader = "GL_NV_texture_shader";

		/// <summary>
		/// GL_NV_texture_shader is a leading substring of GL_NV_texture_shader2 and
		/// GL_NV_texture_shader3.
		/// </summary>
		public const string GL_NV_texture_shader2 = "GL_NV_texture_shader2";

		public const string GL_NV_vertex_array_range2 = "GL_NV_vertex_array_range2";

		/// <summary>
		/// GL_NV_vertex_program is a leading substring of GL_NV_vertex_program1_1, 2, 2_option, 3
		/// and 4. Example: the list "GL_NV_vertex_program4" alone passes
		/// Contains("GL_NV_vertex_program").
		/// </summary>
		public const string GL_NV_vertex_program = "GL_NV_vertex_program";

		public const string GLX_SGIX_visual_select_group = "GLX_SGIX_visual_select_group";

		public const string GL_SGIX_texture_coordinate_clamp = "GL_SGIX_texture_coordinate_clamp";

		public const string GLX_OML_swap_method = "GLX_OML_swap_method";

		public const string GLX_OML_sync_control = "GLX_OML_sync_control";

		/// <summary>
		/// GL_OML_interlace, GL_SGIX_interlace and GL_INGR_interlace_read share a word but are
		/// unrelated tokens.
		/// </summary>
		public const string GL_OML_interlace = "GL_OML_interlace";

		public const string GL_OML_subsample = "GL_OML_subsample";

		public const string GL_OML_resample = "GL_OML_resample";

		public const string WGL_OML_sync_control = "WGL_OML_sync_control";

		public const string GL_NV_copy_depth_to_color = "GL_NV_copy_depth_to_color";

		public const string GL_ATI_envmap_bumpmap = "GL_ATI_envmap_bumpmap";

		public const string GL_ATI_fragment_shader = "GL_ATI_fragment_shader";

		public const string GL_ATI_pn_triangles = "GL_ATI_pn_triangles";

		public const string GL_ATI_vertex_array_object = "GL_ATI_vertex_array_object";

		public const string GL_EXT_vertex_shader = "GL_EXT_vertex_shader";

		public const string GL_ATI_vertex_streams = "GL_ATI_vertex_streams";

		/// <summary>
		/// The WGL_I3D_ names that follow all come from the WGL list only.
		/// </summary>
		public const string WGL_I3D_digital_video_control = "WGL_I3D_digital_video_control";

		public const string WGL_I3D_gamma = "WGL_I3D_gamma";

		public const string WGL_I3D_genlock = "WGL_I3D_genlock";

		public const string WGL_I3D_image_buffer = "WGL_I3D_image_buffer";

		public const string WGL_I3D_swap_frame_lock = "WGL_I3D_swap_frame_lock";

		public const string WGL_I3D_swap_frame_usage = "WGL_I3D_swap_frame_usage";

		public const string GL_ATI_element_array = "GL_ATI_element_array";

		public const string GL_SUN_mesh_array = "GL_SUN_mesh_array";

		public const string GL_SUN_slice_accum = "GL_SUN_slice_accum";

		public const string GL_NV_multisample_filter_hint = "GL_NV_multisample_filter_hint";

		public const string GL_NV_depth_clamp = "GL_NV_depth_clamp";

		public const string GL_NV_occlusion_query = "GL_NV_occlusion_query";

		/// <summary>
		/// GL_NV_point_sprite and GL_ARB_point_sprite are separate tokens.
		/// </summary>
		public const string GL_NV_point_sprite = "GL_NV_point_sprite";

		public const string WGL_NV_render_depth_texture = "WGL_NV_render_depth_texture";

		public const string WGL_NV_render_texture_rectangle = "WGL_NV_render_texture_rectangle";

		public const string GL_NV_texture_shader3 = "GL_NV_texture_shader3";

		public const string GL_NV_vertex_program1_1 = "GL_NV_vertex_program1_1";

		public const string GL_EXT_shadow_funcs = "GL_EXT_shadow_funcs";

		public const string GL_EXT_stencil_two_side = "GL_EXT_stencil_two_side";

		public const string GL_ATI_text_fragment_shader = "GL_ATI_text_fragment_shader";

		public const string GL_APPLE_client_storage = "GL_APPLE_client_storage";

		public const string GL_APPLE_element_array = "GL_APPLE_element_array";

		public const string GL_APPLE_fence = "GL_APPLE_fence";

		public const string GL_APPLE_vertex_array_object = "GL_APPLE_vertex_array_object";

		public const string GL_APPLE_vertex_array_range = "GL_APPLE_vertex_array_range";

		public const string GL_APPLE_ycbcr_422 = "GL_APPLE_ycbcr_422";

		public const string GL_S3_s3tc = "GL_S3_s3tc";

		/// <summary>
		/// GL_ATI_draw_buffers, GL_ARB_draw_buffers and GL_EXT_draw_buffers2 are three different
		/// strings.
		/// </summary>
		public const string GL_ATI_draw_buffers = "GL_ATI_draw_buffers";

		public const string WGL_ATI_pixel_format_float = "WGL_ATI_pixel_format_float";

		public const string GL_ATI_texture_env_combine3 = "GL_ATI_texture_env_combine3";

		public const string GL_ATI_texture_float = "GL_ATI_texture_float";

		public const string GL_NV_float_buffer = "GL_NV_float_buffer";

		/// <summary>
		/// This name contains GL_NV_float_buffer from the line above, starting at its second
		/// character. A substring search for the GL name is satisfied by the WGL token.
		/// </summary>
		public const string WGL_NV_float_buffer = "WGL_NV_float_buffer";

		/// <summary>
		/// GL_NV_fragment_program is a leading substring of GL_NV_fragment_program_option,
		/// GL_NV_fragment_program2 and GL_NV_fragment_program4.
		/// </summary>
		public const string GL_NV_fragment_program = "GL_NV_fragment_program";

		public const string GL_NV_half_float = "GL_NV_half_float";

		public const string GL_NV_pixel_data_range = "GL_NV_pixel_data_range";

		public const string GL_NV_primitive_restart = "GL_NV_primitive_restart";

		public const string GL_NV_texture_expand_normal = "GL_NV_texture_expand_normal";

		public const string GL_NV_vertex_program2 = "GL_NV_vertex_program2";

		public const string GL_ATI_map_object_buffer = "GL_ATI_map_object_buffer";

		public const string GL_ATI_separate_stencil = "GL_ATI_separate_stencil";

		public const string GL_ATI_vertex_attrib_array_object = "GL_ATI_vertex_attrib_array_object";

		/// <summary>
		/// The GL_OES_ names that follow form their own prefix group and match no GL_ARB_ or
		/// GL_EXT_ name.
		/// </summary>
		public const string GL_OES_byte_coordinates = "GL_OES_byte_coordinates";

		public const string GL_OES_fixed_point = "GL_OES_fixed_point";

		public const string GL_OES_single_precision = "GL_OES_single_precision";

		public const string GL_OES_compressed_paletted_texture = "GL_OES_compressed_paletted_texture";

		public const string GL_OES_read_format = "GL_OES_read_format";

		public const string GL_OES_query_matrix = "GL_OES_query_matrix";

		public const string GL_EXT_depth_bounds_test = "GL_EXT_depth_bounds_test";

		public const string GL_EXT_texture_mirror_clamp = "GL_EXT_texture_mirror_clamp";

		public const string GL_EXT_blend_equation_separate = "GL_EXT_blend_equation_separate";

		public const string GL_MESA_pack_invert = "GL_MESA_pack_invert";

		public const string GL_MESA_ycbcr_texture = "GL_MESA_ycbcr_texture";

		public const string GL_EXT_pixel_buffer_object = "GL_EXT_pixel_buffer_object";

		public const string GL_NV_fragment_program_option = "GL_NV_fragment_program_option";

		public const string GL_NV_fragment_program2 = "GL_NV_fragment_program2";

		public const string GL_NV_vertex_program2_option = "GL_NV_vertex_program2_option";

		public const string GL_NV_vertex_program3 = "GL_NV_vertex_program3";

		public const string GLX_SGIX_hyperpipe = "GLX_SGIX_hyperpipe";

		public const string GLX_MESA_agp_offset = "GLX_MESA_agp_offset";

		public const string GL_EXT_texture_compression_dxt1 = "GL_EXT_texture_compression_dxt1";

		/// <summary>
		/// GL_EXT_framebuffer_object shares the GL_EXT_framebuffer_ start with the blit,
		/// multisample and sRGB names. None of those contains this full name, nor does it contain
		/// them.
		/// </summary>
		public const string GL_EXT_framebuffer_object = "GL_EXT_framebuffer_object";

		public const string GL_GREMEDY_string_marker = "GL_GREMEDY_string_marker";

		public const string GL_EXT_packed_depth_stencil = "GL_EXT_packed_depth_stencil";

		public const string WGL_3DL_stereo_control = "WGL_3DL_stereo_control";

		public const string GL_EXT_stencil_clear_tag = "GL_EXT_stencil_clear_tag";

		public const string GL_EXT_texture_sRGB = "GL_EXT_texture_sRGB";

		public const string GL_EXT_framebuffer_blit = "GL_EXT_framebuffer_blit";

		public const string GL_EXT_framebuffer_multisample = "GL_EXT_framebuffer_multisample";

		public const string GL_MESAX_texture_stack = "GL_MESAX_texture_stack";

		public const string GL_EXT_timer_query = "GL_EXT_timer_query";

		public const string GL_EXT_gpu_program_parameters = "GL_EXT_gpu_program_parameters";

		public const string GL_APPLE_flush_buffer_range = "GL_APPLE_flush_buffer_range";

		/// <summary>
		/// GL_NV_gpu_program4, GL_NV_geometry_program4, GL_NV_vertex_program4 and
		/// GL_NV_fragment_program4 are four separate tokens.
		/// </summary>
		public const string GL_NV_gpu_program4 = "GL_NV_gpu_program4";

		public const string GL_NV_geometry_program4 = "GL_NV_geometry_program4";

		/// <summary>
		/// GL_EXT_geometry_shader4 and GL_NV_geometry_shader4 differ only in vendor prefix.
		/// </summary>
		public const string GL_EXT_geometry_shader4 = "GL_EXT_geometry_shader4";

		public const string GL_NV_vertex_program4 = "GL_NV_vertex_program4";

		public const string GL_EXT_gpu_shader4 = "GL_EXT_gpu_shader4";

		public const string GL_EXT_draw_instanced = "GL_EXT_draw_instanced";

		public const string GL_EXT_packed_float = "GL_EXT_packed_float";

		public const string WGL_EXT_pixel_format_packed_float = "WGL_EXT_pixel_format_packed_float";

		/// <summary>
		/// The packed-float trio differs in middle words (packed_float, pixel_format_packed_float,
		/// fbconfig_packed_float). GL_EXT_packed_float is still a substring of
		/// WGL_EXT_pixel_format_packed_float? No: the letters before "_packed_float" differ, so no
		/// such match occurs.
		/// </summary>
		public const string GLX_EXT_fbconfig_packed_float = "GLX_EXT_fbconfig_packed_float";

		public const string GL_EXT_texture_array = "GL_EXT_texture_array";

		public const string GL_EXT_texture_buffer_object = "GL_EXT_texture_buffer_object";

		public const string GL_EXT_texture_compression_latc = "GL_EXT_texture_compression_latc";

		public const string GL_EXT_texture_compression_rgtc = "GL_EXT_texture_compression_rgtc";

		public const string GL_EXT_texture_shared_exponent = "GL_EXT_texture_shared_exponent";

		public const string GL_NV_depth_buffer_float = "GL_NV_depth_buffer_float";

		public const string GL_NV_fragment_program4 = "GL_NV_fragment_program4";

		public const string GL_NV_framebuffer_multisample_coverage = "GL_NV_framebuffer_multisample_coverage";

		public const string GL_EXT_framebuffer_sRGB = "GL_EXT_framebuffer_sRGB";

		public const string GLX_EXT_framebuffer_sRGB = "GLX_EXT_framebuffer_sRGB";

		/// <summary>
		/// WGL_EXT_framebuffer_sRGB contains GL_EXT_framebuffer_sRGB starting at its second
		/// character, while GLX_EXT_framebuffer_sRGB does not.
		/// </summary>
		public const string WGL_EXT_framebuffer_sRGB = "WGL_EXT_framebuffer_sRGB";

		public const string GL_NV_geometry_shader4 = "GL_NV_geometry_shader4";

		public const string GL_NV_parameter_buffer_object = "GL_NV_parameter_buffer_object";

		public const string GL_EXT_draw_buffers2 = "GL_EXT_draw_buffers2";

		public const string GL_NV_transform_feedback = "GL_NV_transform_feedback";

		public const string GL_EXT_bindable_uniform = "GL_EXT_bindable_uniform";

		public const string GL_EXT_texture_integer = "GL_EXT_texture_integer";

		/// <summary>
		/// A repeated identifier fails to compile, but two identifiers holding the same string
		/// compile without complaint. When adding a name, check the value as well as the
		/// identifier.
		/// </summary>
		public const string GLX_EXT_texture_from_pixmap = "GLX_EXT_texture_from_pixmap";

		#endregion OpenGL extensions		

	}
}
